/*
 * Stand-in of the CMS portal's HTML helpers. Forms are filled and read by the portal script
 * (stubs/QuaraNo.Cms.Host/wwwroot/portal), so fields carry the property name as id and name.
 */
using System.Linq.Expressions;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;

namespace QuaraNo.Cms
{
    public enum eClientScript
    {
        jQuery,
        BootstrapJs,
        CmsPortal,
        BootstrapDetails,
        PortalUtilities,
        BootstrapSweetAlert,
        Common,
        JcropAll,
        MediaBrowser,
        Clipboard
    }
}

namespace QuaraNo.Cms.Html
{
    public enum AutoloadMoreLayout
    {
        Rows,
        RowsPerColumn
    }

    public static class SweetAlertIcon
    {
        public const string Warning = "warning";
        public const string Error = "error";
        public const string Success = "success";
    }

    public static class UniqueClientIdHtmlHelper
    {
        /// <summary>An element id that is unique within the request.</summary>
        public static string UniqueClientId(CmsRequestContext requestContext)
        {
            var items = requestContext.HttpContext.Items;
            int next = (items["UniqueClientId"] as int? ?? 0) + 1;
            items["UniqueClientId"] = next;
            return "cid" + next;
        }
    }

    public static class CmsHtmlHelperExtensions
    {
        /// <summary>Stands in the HTML of a dynamic form for the id of each of its instances.</summary>
        public const string FormUidToken = "__FORMUID__";
        private const string ScriptsKey = "RequiredScripts";

        /// <summary>Script files of the host; the portal's own scripts are all in its stand-in.</summary>
        private static string ScriptUrl(eClientScript script) => script switch
        {
            eClientScript.jQuery => "~/lib/jquery/jquery.min.js",
            eClientScript.Clipboard => "~/lib/clipboard/clipboard.min.js",
            _ => "~/portal/portal.js"
        };

        /// <summary>Requires a script of the page; the layout writes each one once, in the head.</summary>
        public static IHtmlContent RequiresScript(this IHtmlHelper html, eClientScript script)
        {
            List<string> scripts = Scripts(html);
            string url = ScriptUrl(script);
            if (!scripts.Contains(url))
                scripts.Add(url);
            return HtmlString.Empty;
        }

        public static IHtmlContent RequiredScripts(this IHtmlHelper html, IUrlHelper url)
        {
            return new HtmlString(string.Concat(Scripts(html).Select(s => $"<script src=\"{HtmlEncoder.Default.Encode(url.Content(s))}\"></script>\n")));
        }

        /// <summary>The scripts that the request's views require, in order.</summary>
        private static List<string> Scripts(IHtmlHelper html)
        {
            var items = html.ViewContext.HttpContext.Items;
            return (List<string>)(items[ScriptsKey] ??= new List<string>());
        }

        /// <summary>A JavaScript value that registerForm takes: the rendered form of the view.</summary>
        public static IHtmlContent DynamicForm<TModel>(this IHtmlHelper html, string viewPath)
        {
            using var writer = new StringWriter();
            html.PartialAsync(viewPath, null, new ViewDataDictionary<TModel>(html.ViewData, default(TModel))).GetAwaiter().GetResult().WriteTo(writer, HtmlEncoder.Default);
            return new HtmlString(JsonConvert.SerializeObject(new { view = viewPath, html = writer.ToString() },
                new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml }));
        }

        /// <summary>A selector of the instance of the dynamic form that holds the script.</summary>
        public static IHtmlContent ScriptUID(this IHtmlHelper html, string element = null)
        {
            return new HtmlString($"{element}[data-form-uid={FormUidToken}]");
        }

        public static IHtmlContent CmsLabelFor<TModel, TResult>(this IHtmlHelper<TModel> html, Expression<Func<TModel, TResult>> expression)
        {
            return new HtmlString($"<label for=\"{html.IdFor(expression)}\">{html.Encode(html.DisplayNameFor(expression))}</label>");
        }

        public static IHtmlContent CmsTextBox<TModel, TResult>(this IHtmlHelper<TModel> html, Expression<Func<TModel, TResult>> expression, object htmlAttributes = null)
        {
            return Tag(html, expression, "input", htmlAttributes, new { type = "text" });
        }

        public static IHtmlContent CmsTextarea<TModel, TResult>(this IHtmlHelper<TModel> html, Expression<Func<TModel, TResult>> expression, object htmlAttributes = null)
        {
            return Tag(html, expression, "textarea", htmlAttributes);
        }

        public static IHtmlContent CmsSpan<TModel, TResult>(this IHtmlHelper<TModel> html, Expression<Func<TModel, TResult>> expression, object htmlAttributes = null)
        {
            return Tag(html, expression, "span", htmlAttributes);
        }

        public static IHtmlContent CmsSpanControl<TModel, TResult>(this IHtmlHelper<TModel> html, Expression<Func<TModel, TResult>> expression)
        {
            return Tag(html, expression, "span", new { @class = "control" });
        }

        public static IHtmlContent CmsImage<TModel, TResult>(this IHtmlHelper<TModel> html, Expression<Func<TModel, TResult>> expression)
        {
            return Tag(html, expression, "img", new { src = html.ViewContext.HttpContext.Request.PathBase + "/Asset/image/empty.gif" });
        }

        /// <summary>The enum's members by number; a placeholder gives an empty first option named after it.</summary>
        public static IHtmlContent CmsDropDownList<TModel, TResult>(this IHtmlHelper<TModel> html, Expression<Func<TModel, TResult>> expression, object htmlAttributes = null)
        {
            var attributes = HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes);
            Type type = Nullable.GetUnderlyingType(typeof(TResult)) ?? typeof(TResult);
            TagBuilder select = Builder(html, expression, "select", null);
            if (attributes.Remove("placeholder", out object placeholder))
                select.InnerHtml.AppendHtml($"<option value=\"\">({html.Encode(placeholder)})</option>");
            foreach (object value in System.Enum.GetValues(type))
                select.InnerHtml.AppendHtml($"<option value=\"{Convert.ToInt64(value)}\">{html.Encode(value)}</option>");
            select.MergeAttributes(attributes, true);
            return select;
        }

        public static AutoLoadMoreForm<TItem> AutoLoadMoreForm<TItem>(this IHtmlHelper html, Func<object, HelperResult> element)
        {
            return new AutoLoadMoreForm<TItem>(element);
        }

        private static IHtmlContent Tag<TModel, TResult>(IHtmlHelper<TModel> html, Expression<Func<TModel, TResult>> expression, string tag, object htmlAttributes, object defaults = null)
        {
            TagBuilder builder = Builder(html, expression, tag, defaults);
            builder.MergeAttributes(HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes), true);
            if (tag is "input" or "img")
                builder.TagRenderMode = TagRenderMode.SelfClosing;
            return builder;
        }

        private static TagBuilder Builder<TModel, TResult>(IHtmlHelper<TModel> html, Expression<Func<TModel, TResult>> expression, string tag, object defaults)
        {
            var builder = new TagBuilder(tag);
            builder.MergeAttributes(HtmlHelper.AnonymousObjectToHtmlAttributes(defaults));
            builder.Attributes["id"] = html.IdFor(expression);
            builder.Attributes["name"] = html.NameFor(expression);
            return builder;
        }
    }

    /// <summary>Writes the call of the portal script's autoLoadMore plugin on the list element.</summary>
    public class AutoLoadMoreForm<TItem> : IHtmlContent
    {
        private readonly Func<object, HelperResult> _element;
        private readonly Dictionary<string, object> _options = new();
        private readonly Dictionary<string, Func<object, HelperResult>> _scripts = new();

        public AutoLoadMoreForm(Func<object, HelperResult> element)
        {
            _element = element;
        }

        public AutoLoadMoreForm<TItem> InitialLoad(bool initialLoad) => Option("initialLoad", initialLoad);
        public AutoLoadMoreForm<TItem> SetLayout(AutoloadMoreLayout layout) => Option("layout", layout.ToString());
        public AutoLoadMoreForm<TItem> AddHeader(bool addHeader) => Option("addHeader", addHeader);
        public AutoLoadMoreForm<TItem> ParentClass(string parentClass) => Option("parentClass", parentClass);

        public AutoLoadMoreForm<TItem> SetUniqueField<TResult>(Expression<Func<TItem, TResult>> field)
        {
            return Option("uniqueField", ((MemberExpression)field.Body).Member.Name);
        }

        public AutoLoadMoreForm<TItem> Action<TController>(IUrlHelper url, Expression<Action<TController>> action)
        {
            return Option("url", url.Action(action));
        }

        public AutoLoadMoreForm<TItem> ScrollElementSelector(Func<object, HelperResult> script)
        {
            _scripts["scrollElement"] = script;
            return this;
        }

        public AutoLoadMoreForm<TItem> OnRenderView(Func<object, HelperResult> script)
        {
            _scripts["onRenderView"] = script;
            return this;
        }

        public IHtmlContent Render() => this;

        public void WriteTo(TextWriter writer, HtmlEncoder encoder)
        {
            _element(null).WriteTo(writer, encoder);
            writer.Write(".autoLoadMore($.extend(");
            writer.Write(JsonConvert.SerializeObject(_options, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml }));
            writer.Write(", {");
            foreach (var (name, script) in _scripts)
            {
                writer.Write($" {name}: ");
                script(null).WriteTo(writer, encoder);
                writer.Write(",");
            }
            writer.Write(" }))");
        }

        private AutoLoadMoreForm<TItem> Option(string name, object value)
        {
            _options[name] = value;
            return this;
        }
    }
}
