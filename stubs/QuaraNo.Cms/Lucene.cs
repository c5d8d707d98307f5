/*
 * Stand-in of the CMS's search index: models whose [LuceneIndex] properties are indexed by
 * Lucene.Net, one index folder a model type below the host's data folder.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Reflection;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Analysis.TokenAttributes;
using Lucene.Net.Analysis.Util;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using QuaraNo.Common.Lucene;
using LuceneDirectory = Lucene.Net.Store.Directory;

namespace QuaraNo.Common.Lucene
{
    [AttributeUsage(AttributeTargets.Property)]
    public class LuceneIndexAttribute : System.Attribute
    {
        /// <summary>The document key: results are unique by it.</summary>
        public bool UniqueInResult { get; set; }
    }
}

namespace QuaraNo.Cms.Lucene
{
    public class LuceneHelper : IDisposable
    {
        private readonly string _folder;
        private readonly ConcurrentDictionary<Type, IDisposable> _indexers = new();

        public LuceneHelper(CmsApplicationInfo applicationInfo)
        {
            _folder = Path.Combine(applicationInfo.DataPath, "index");
        }

        public LuceneModelIndexer<T> Get<T>() where T : new()
        {
            return (LuceneModelIndexer<T>)_indexers.GetOrAdd(typeof(T), t => new LuceneModelIndexer<T>(Path.Combine(_folder, t.FullName)));
        }

        public void Dispose()
        {
            foreach (IDisposable indexer in _indexers.Values)
                indexer.Dispose();
        }
    }

    public class LuceneModelIndexer<T> : IDisposable where T : new()
    {
        private const LuceneVersion Version = LuceneVersion.LUCENE_48;
        private readonly LuceneDirectory _directory;
        private readonly Analyzer _analyzer = new WordAnalyzer();
        private readonly IndexWriter _writer;
        private readonly object _lock = new();
        private readonly PropertyInfo _key;
        private readonly PropertyInfo[] _fields;

        public LuceneModelIndexer(string folder)
        {
            var properties = typeof(T).GetProperties().Where(p => p.GetCustomAttribute<LuceneIndexAttribute>() != null).ToList();
            _key = properties.Single(p => p.GetCustomAttribute<LuceneIndexAttribute>().UniqueInResult);
            _fields = properties.Where(p => p != _key).ToArray();
            _directory = FSDirectory.Open(folder);
            _writer = new IndexWriter(_directory, new IndexWriterConfig(Version, _analyzer) { OpenMode = OpenMode.CREATE_OR_APPEND });
            _writer.Commit();
        }

        /// <summary>Replaces the whole index with these models.</summary>
        public void CreateIndex(T[] models)
        {
            lock (_lock)
            {
                _writer.DeleteAll();
                _writer.AddDocuments(models.Select(ToDocument));
                _writer.Commit();
            }
        }

        public void AddOrUpdateDocument(T model)
        {
            lock (_lock)
            {
                _writer.UpdateDocument(KeyTerm(model), ToDocument(model));
                _writer.Commit();
            }
        }

        public void DeleteFromIndex(T model)
        {
            lock (_lock)
            {
                _writer.DeleteDocuments(KeyTerm(model));
                _writer.Commit();
            }
        }

        /// <summary>Answers a query in Lucene's syntax over every indexed field.</summary>
        public List<T> QueryIndex(string query)
        {
            var parser = new MultiFieldQueryParser(Version, _fields.Select(f => f.Name).ToArray(), _analyzer);
            return Search<T>(parser.Parse(query));
        }

        /// <summary>
        /// Models where each word of the values starts a word of one of the given fields, in any
        /// case; null where the values hold no word.
        /// </summary>
        public List<TResult> QueryIndex<TResult>(Dictionary<string, object> fields) where TResult : new()
        {
            var query = new BooleanQuery();
            foreach (string word in fields.Values.SelectMany(v => Words(v?.ToString())).Distinct())
            {
                var anyField = new BooleanQuery();
                foreach (string field in fields.Keys)
                    anyField.Add(new PrefixQuery(new Term(field, word)), Occur.SHOULD);
                query.Add(anyField, Occur.MUST);
            }
            return query.Clauses.Count == 0 ? null : Search<TResult>(query);
        }

        private List<TResult> Search<TResult>(Query query) where TResult : new()
        {
            lock (_lock)
            {
                using DirectoryReader reader = DirectoryReader.Open(_writer, true);
                var searcher = new IndexSearcher(reader);
                return searcher.Search(query, Math.Max(1, reader.MaxDoc)).ScoreDocs
                    .Select(hit => searcher.Doc(hit.Doc))
                    .GroupBy(doc => doc.Get(_key.Name))
                    .Select(group => Model<TResult>(group.First()))
                    .ToList();
            }
        }

        private List<string> Words(string text)
        {
            var words = new List<string>();
            if (string.IsNullOrEmpty(text))
                return words;
            using TokenStream stream = _analyzer.GetTokenStream("", text);
            var term = stream.AddAttribute<ICharTermAttribute>();
            stream.Reset();
            while (stream.IncrementToken())
                words.Add(term.ToString());
            stream.End();
            return words;
        }

        private Term KeyTerm(T model) => new(_key.Name, Convert.ToString(_key.GetValue(model)));

        private Document ToDocument(T model)
        {
            var document = new Document { new StringField(_key.Name, Convert.ToString(_key.GetValue(model)), Field.Store.YES) };
            foreach (PropertyInfo property in _fields)
            {
                object value = property.GetValue(model);
                IEnumerable values = value is IEnumerable list and not string ? list : new[] { value };
                foreach (object item in values)
                    if (item != null)
                        document.Add(new TextField(property.Name, item.ToString(), Field.Store.YES));
            }
            return document;
        }

        private static TResult Model<TResult>(Document document) where TResult : new()
        {
            var model = new TResult();
            foreach (PropertyInfo property in typeof(TResult).GetProperties().Where(p => p.CanWrite))
            {
                string[] values = document.GetValues(property.Name);
                if (values.Length == 0)
                    continue;
                if (property.PropertyType == typeof(List<string>))
                    property.SetValue(model, values.ToList());
                else
                    property.SetValue(model, Convert.ChangeType(values[0], Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType));
            }
            return model;
        }

        public void Dispose()
        {
            _writer.Dispose();
            _directory.Dispose();
        }

        /// <summary>Words are runs of letters and digits, lower-cased.</summary>
        private sealed class WordAnalyzer : Analyzer
        {
            protected override TokenStreamComponents CreateComponents(string fieldName, TextReader reader)
            {
                Tokenizer tokenizer = new WordTokenizer(reader);
                return new TokenStreamComponents(tokenizer, new LowerCaseFilter(Version, tokenizer));
            }
        }

        private sealed class WordTokenizer : CharTokenizer
        {
            public WordTokenizer(TextReader reader) : base(Version, reader)
            {
            }

            protected override bool IsTokenChar(int c) => char.IsLetterOrDigit(char.ConvertFromUtf32(c), 0);
        }
    }
}
