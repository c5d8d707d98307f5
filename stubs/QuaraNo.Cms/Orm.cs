/*
 * Stand-in of the CMS's ORM on SQLite: tables, fields, conditions, queries, entities and the
 * projector that folds joined rows into models. Values always travel as parameters.
 */
using System.Collections;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.Data.Sqlite;
using QuaraNo.Cms;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Orm
{
    public class EntityTable
    {
        public EntityTable(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public List<EntityField> Fields { get; } = new();
        public EntityField Id => Fields[0];

        public EntityField Field<T>(string column)
        {
            var field = new EntityField(this, column, typeof(T));
            Fields.Add(field);
            return field;
        }
    }

#pragma warning disable CS0660, CS0661
    public class EntityField
    {
        public EntityField(EntityTable table, string column, Type type)
        {
            Table = table;
            Column = column;
            Type = type;
        }

        public EntityTable Table { get; }
        public string Column { get; }
        public Type Type { get; }
        public string Sql => $"\"{Table.Name}\".\"{Column}\"";

        /// <summary>Equal to the value; a list (not a string) gives IN.</summary>
        public static Condition operator ==(EntityField field, object value)
        {
            if (value is IEnumerable list and not string)
                return new Condition(p => $"{field.Sql} IN ({string.Join(", ", list.Cast<object>().Select(p))})");
            return new Condition(p => value is null ? $"{field.Sql} IS NULL" : $"{field.Sql} = {p(value)}");
        }

        public static Condition operator !=(EntityField field, object value)
        {
            Condition equal = field == value;
            return new Condition(p => $"NOT ({equal.ToSql(p)})");
        }

        /// <summary>LIKE the pattern.</summary>
        public static Condition operator %(EntityField field, string pattern)
        {
            return new Condition(p => $"{field.Sql} LIKE {p(pattern)}");
        }
    }
#pragma warning restore CS0660, CS0661

    public class Condition
    {
        private readonly Func<Func<object, string>, string> _sql;

        public Condition(Func<Func<object, string>, string> sql)
        {
            _sql = sql;
        }

        /// <summary>The SQL text; each value becomes a parameter through <paramref name="parameter"/>.</summary>
        public string ToSql(Func<object, string> parameter) => _sql(parameter);
    }

    /// <summary>A LEFT JOIN from a field of a joined table to the key of another table.</summary>
    public class EntityRelation
    {
        public EntityRelation(EntityField from, EntityField to)
        {
            From = from;
            To = to;
        }

        public EntityField From { get; }
        public EntityField To { get; }
    }

    public class Query
    {
        private EntityTable _table;
        private readonly List<string> _joins = new();
        private readonly List<EntityTable> _tables = new();
        private readonly List<(Query Query, EntityField Field, EntityField SubField)> _subQueries = new();
        private readonly List<Condition> _conditions = new();
        private readonly List<EntityField> _orders = new();
        private bool _grouping;
        private AutoloadModel _pager;

        public List<EntityField> Fields { get; } = new();

        public Query SetTable(EntityTable table)
        {
            _table = table;
            _tables.Add(table);
            return this;
        }

        public Query AddJoin(EntityRelation relation)
        {
            _tables.Add(relation.To.Table);
            _joins.Add($"LEFT JOIN \"{relation.To.Table.Name}\" ON {relation.From.Sql} = {relation.To.Sql}");
            return this;
        }

        /// <summary>Joins a sub query on field = the sub query's field.</summary>
        public Query AddJoin(Query subQuery, EntityField field, EntityField subQueryField)
        {
            _subQueries.Add((subQuery, field, subQueryField));
            return this;
        }

        public Query AddCondition(Condition condition)
        {
            _conditions.Add(condition);
            return this;
        }

        public Query AddOrder(EntityField field)
        {
            _orders.Add(field);
            return this;
        }

        public Query UsePager(AutoloadModel pager)
        {
            _pager = pager;
            return this;
        }

        public Query AddField(EntityField field)
        {
            if (!Fields.Contains(field))
                Fields.Add(field);
            return this;
        }

        /// <summary>Selects and groups by the projector's fields of the tables in this query.</summary>
        public Query AddGroupingAndFields<T>(EntityProjector<T> projector) where T : new()
        {
            foreach (EntityField field in projector.Fields.Where(f => _tables.Contains(f.Table)))
                AddField(field);
            _grouping = true;
            return this;
        }

        public string ToSql(Func<object, string> parameter)
        {
            string fields = Fields.Count == 0 ? $"\"{_table.Name}\".*" : string.Join(", ", Fields.Select(f => f.Sql));
            var sql = new List<string> { $"SELECT {fields} FROM \"{_table.Name}\"" };
            var orders = new List<string>();
            for (int i = 0; i < _subQueries.Count; i++)
            {
                var (query, field, subField) = _subQueries[i];
                sql.Add($"JOIN ({query.ToSql(parameter)}) AS \"sub{i}\" ON {field.Sql} = \"sub{i}\".\"{subField.Column}\"");
                orders.AddRange(query._orders.Select(o => $"\"sub{i}\".\"{o.Column}\""));
            }
            sql.AddRange(_joins);
            if (_conditions.Count > 0)
                sql.Add("WHERE " + string.Join(" AND ", _conditions.Select(c => c.ToSql(parameter))));
            if (_grouping && Fields.Count > 0)
                sql.Add("GROUP BY " + string.Join(", ", Fields.Select(f => f.Sql)));
            orders.AddRange(_orders.Select(o => o.Sql));
            if (orders.Count > 0)
                sql.Add("ORDER BY " + string.Join(", ", orders));
            if (_pager != null)
                sql.Add($"LIMIT {p(Math.Max(_pager.PageSize, 0))} OFFSET {p(Math.Max(_pager.Page - 1, 0) * Math.Max(_pager.PageSize, 0))}");
            return string.Join("\n", sql);

            string p(int value) => parameter(value);
        }
    }
}

namespace QuaraNo.Orm.Entities
{
    /// <summary>Marks the key of a projected model: rows with the same key fold into one model.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class EntityProjectorAttribute : Attribute
    {
        public EntityProjectorAttribute(bool isKey)
        {
            IsKey = isKey;
        }

        public bool IsKey { get; }
    }

    /// <summary>Ties a model property to a column.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public abstract class EntityFieldAttribute : Attribute
    {
        public abstract EntityField Field { get; }
    }

    public abstract class EntityBase
    {
        private readonly Dictionary<EntityField, object> _values = new();
        private readonly HashSet<EntityField> _changed = new();

        protected EntityBase(EntityTable table)
        {
            Table = table;
        }

        public EntityTable Table { get; }
        public uint Id => (uint?)GetValue(Table.Id) ?? 0;
        public bool IsNew => Id == 0;
        public bool IsDirty => _changed.Count > 0;
        internal IEnumerable<EntityField> ChangedFields => _changed;

        public object GetValue(EntityField field) => _values.GetValueOrDefault(field);

        /// <summary>Sets the value; only a different value makes the entity dirty.</summary>
        public void SetValue(EntityField field, object value)
        {
            value = EntityHelper.ConvertTo(value, field.Type);
            if (Equals(GetValue(field), value))
                return;
            _values[field] = value;
            _changed.Add(field);
        }

        protected T Get<T>(EntityField field) => (T)GetValue(field);

        internal void Load(EntityField field, object value) => _values[field] = EntityHelper.ConvertTo(value, field.Type);

        internal void Saved() => _changed.Clear();

        public void Save(EntityHelper entityHelper) => entityHelper.Save(this);
    }

    public class EntityHelper : IDisposable
    {
        /// <summary>Set by the host at its start.</summary>
        public static string ConnectionString { get; set; }

        private readonly SqliteConnection _connection;
        private SqliteTransaction _transaction;

        public EntityHelper(string connectionString)
        {
            _connection = new SqliteConnection(connectionString);
            _connection.Open();
        }

        public static EntityHelper Create() => new(ConnectionString);

        public bool InTransaction => _transaction != null;

        /// <summary>Runs before the commit; an exception aborts it.</summary>
        public event Action OnBeforeCommit;
        public event Action OnCommitSuccesfull;

        public void Transaction()
        {
            _transaction ??= _connection.BeginTransaction();
        }

        public void Commit()
        {
            OnBeforeCommit?.Invoke();
            _transaction?.Commit();
            _transaction = null;
            Action committed = OnCommitSuccesfull;
            OnBeforeCommit = null;
            OnCommitSuccesfull = null;
            committed?.Invoke();
        }

        public void Rollback()
        {
            _transaction?.Rollback();
            _transaction = null;
            OnBeforeCommit = null;
            OnCommitSuccesfull = null;
        }

        public T FetchEntity<T>(Condition condition) where T : EntityBase, new()
        {
            return FetchCollection<T>(condition, 1).FirstOrDefault();
        }

        public List<T> FetchCollection<T>(Condition condition) where T : EntityBase, new()
        {
            return FetchCollection<T>(condition, null);
        }

        private List<T> FetchCollection<T>(Condition condition, int? limit) where T : EntityBase, new()
        {
            EntityTable table = new T().Table;
            var query = new Query().SetTable(table).AddCondition(condition);
            table.Fields.ForEach(f => query.AddField(f));
            if (limit.HasValue)
                query.UsePager(new AutoloadModel { Page = 1, PageSize = limit.Value });
            return Select(query).Select(row =>
            {
                var entity = new T();
                for (int i = 0; i < row.Length; i++)
                    entity.Load(table.Fields[i], row[i]);
                return entity;
            }).ToList();
        }

        public List<T> FetchListSingleField<T>(EntityField field, Condition condition)
        {
            var query = new Query().SetTable(field.Table).AddField(field).AddCondition(condition);
            return Select(query).Select(row => (T)ConvertTo(row[0], typeof(T))).ToList();
        }

        public void Save(EntityBase entity)
        {
            if (!entity.IsDirty)
                return;
            List<EntityField> fields = entity.ChangedFields.ToList();
            if (entity.IsNew)
            {
                Execute($"INSERT INTO \"{entity.Table.Name}\" ({string.Join(", ", fields.Select(f => $"\"{f.Column}\""))}) VALUES ({string.Join(", ", fields.Select((f, i) => $"@p{i}"))})",
                    fields.Select(entity.GetValue).ToArray());
                entity.Load(entity.Table.Id, Scalar("SELECT last_insert_rowid()"));
            }
            else
            {
                Execute($"UPDATE \"{entity.Table.Name}\" SET {string.Join(", ", fields.Select((f, i) => $"\"{f.Column}\" = @p{i}"))} WHERE \"{entity.Table.Id.Column}\" = @p{fields.Count}",
                    fields.Select(entity.GetValue).Append(entity.Id).ToArray());
            }
            entity.Saved();
        }

        public void Delete(EntityBase entity)
        {
            Execute($"DELETE FROM \"{entity.Table.Name}\" WHERE \"{entity.Table.Id.Column}\" = @p0", entity.Id);
        }

        public int DeleteEntities<T>(Condition condition) where T : EntityBase, new()
        {
            var values = new List<object>();
            string where = condition.ToSql(Parameter(values));
            return Execute($"DELETE FROM \"{new T().Table.Name}\" WHERE {where}", values.ToArray());
        }

        /// <summary>Rows of the query, their columns in the order of its fields.</summary>
        public List<object[]> Select(Query query)
        {
            var values = new List<object>();
            using SqliteCommand command = Command(query.ToSql(Parameter(values)), values.ToArray());
            using SqliteDataReader reader = command.ExecuteReader();
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>Runs SQL whose values are @p0, @p1 ... in order.</summary>
        public int Execute(string sql, params object[] values)
        {
            using SqliteCommand command = Command(sql, values);
            return command.ExecuteNonQuery();
        }

        public object Scalar(string sql, params object[] values)
        {
            using SqliteCommand command = Command(sql, values);
            return command.ExecuteScalar();
        }

        private SqliteCommand Command(string sql, object[] values)
        {
            SqliteCommand command = _connection.CreateCommand();
            command.CommandText = sql;
            command.Transaction = _transaction;
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue($"@p{i}", ToDb(values[i]));
            return command;
        }

        private static Func<object, string> Parameter(List<object> values)
        {
            return value =>
            {
                values.Add(value);
                return $"@p{values.Count - 1}";
            };
        }

        private static object ToDb(object value) => value switch
        {
            null => DBNull.Value,
            System.Enum e => Convert.ToInt64(e),
            DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fffffff", CultureInfo.InvariantCulture),
            _ => value
        };

        /// <summary>Converts a database or model value to the field's type.</summary>
        public static object ConvertTo(object value, Type type)
        {
            if (value is null or DBNull)
                return null;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value))
                return value;
            if (target.IsEnum)
                return System.Enum.ToObject(target, Convert.ToInt64(value));
            if (target == typeof(DateTime))
                return DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        public void Dispose()
        {
            Rollback();
            _connection.Dispose();
        }
    }

    /// <summary>Maps model properties to fields and folds the rows of a query into models.</summary>
    public class EntityProjector<T> where T : new()
    {
        private readonly List<(PropertyInfo Property, EntityField Field)> _map = new();
        private PropertyInfo _key;

        public IEnumerable<EntityField> Fields => _map.Select(m => m.Field);

        /// <summary>Maps every property that carries a field attribute.</summary>
        public static EntityProjector<T> CreateFromModel()
        {
            var projector = new EntityProjector<T>();
            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                if (property.GetCustomAttribute<EntityFieldAttribute>() is { } field)
                    projector._map.Add((property, field.Field));
                if (property.GetCustomAttribute<EntityProjectorAttribute>() is { IsKey: true })
                    projector._key = property;
            }
            return projector;
        }

        public EntityProjector<T> Set<TProperty>(Expression<Func<T, TProperty>> property, EntityField field)
        {
            var info = (PropertyInfo)((MemberExpression)property.Body).Member;
            _map.RemoveAll(m => m.Property.Name == info.Name);
            _map.Add((typeof(T).GetProperty(info.Name), field));
            return this;
        }

        /// <summary>Runs the query; rows with the same key make one model, list properties collect their values.</summary>
        public List<T> Merge(EntityHelper entityHelper, Query query)
        {
            var models = new List<T>();
            var byKey = new Dictionary<object, T>();
            foreach (object[] row in entityHelper.Select(query))
            {
                object key = _key == null ? null : row[query.Fields.IndexOf(_map.First(m => m.Property == _key).Field)];
                bool known = key != null && key is not DBNull && byKey.ContainsKey(key);
                T model = known ? byKey[key] : new T();
                if (!known)
                {
                    models.Add(model);
                    if (key != null && key is not DBNull)
                        byKey[key] = model;
                }
                foreach (var (property, field) in _map)
                {
                    int index = query.Fields.IndexOf(field);
                    if (index < 0)
                        continue;
                    if (typeof(IList).IsAssignableFrom(property.PropertyType))
                    {
                        var list = (IList)(property.GetValue(model) ?? Activator.CreateInstance(property.PropertyType));
                        property.SetValue(model, list);
                        Type itemType = property.PropertyType.GetGenericArguments()[0];
                        object value = EntityHelper.ConvertTo(row[index], itemType);
                        if (value != null && !list.Contains(value))
                            list.Add(value);
                    }
                    else if (!known)
                    {
                        property.SetValue(model, EntityHelper.ConvertTo(row[index], property.PropertyType));
                    }
                }
            }
            return models;
        }
    }
}
