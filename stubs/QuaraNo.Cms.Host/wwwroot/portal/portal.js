/*
 * Stand-in of the CMS portal's browser framework: the jQuery plugins and the app object that the
 * media library's views call, and nothing more.
 */
"use strict";

String.prototype.format = function () {
    var args = arguments;
    return this.replace(/\{(\d+)\}/g, (match, index) => args[index] === undefined ? match : args[index]);
};

var app = {
    debug: false,
    messages: { UnknownError: "Unknown error" },

    /** Posts the data as JSON; resolves with {response}, also for an error answer. */
    ajax: function (options) {
        return new Promise(resolve => {
            $.ajax({
                url: options.url,
                type: "POST",
                contentType: "application/json",
                data: JSON.stringify(options.data || {}),
                dataType: "json"
            }).done(response => resolve({ response: response }))
              .fail(xhr => resolve({ response: xhr.responseJSON || { Succes: false, Error: xhr.statusText || app.messages.UnknownError } }));
        });
    },

    /** alertBox(title, text, type) or alertBox({title, text, type, showCancelButton, confirmButtonText}, onConfirm). */
    alertBox: function (options, text, type) {
        if (typeof options === "string")
            options = { title: options, text: text, type: type };
        var onConfirm = typeof text === "function" ? text : null;
        var $box = $("<div class='alert-box'/>").addClass(options.type || "").append(
            $("<div/>")
                .append($("<h2/>").text(options.title || ""))
                .append($("<p/>").text(options.text || ""))
                .append($("<div class='buttons'/>")
                    .append(options.showCancelButton ? $("<button type='button' class='cancel'/>").text(options.cancelButtonText || "Cancel") : null)
                    .append($("<button type='button' class='confirm'/>").text(options.confirmButtonText || "OK")
                        .css("background-color", options.confirmButtonColor || ""))));
        $box.on("click", "button", function () {
            $box.remove();
            if ($(this).hasClass("confirm") && onConfirm)
                onConfirm();
        });
        $("body").append($box);
    },

    toast: function (text) {
        var $toast = $("<div class='toast'/>").text(text).appendTo("body");
        setTimeout(() => $toast.remove(), 2500);
    },

    parseURL: function (url) {
        var parsed = url ? new URL(url, window.location.href) : null;
        return {
            protocol: parsed ? parsed.protocol : "",
            host: parsed ? parsed.host : "",
            path: parsed ? parsed.pathname + parsed.search + parsed.hash : "",
            toUrl: function () {
                return parsed ? (this.protocol ? this.protocol + "//" : "//") + this.host + this.path : "";
            }
        };
    },

    downloadInlineOrAttached: function (url) {
        var $a = $("<a/>").attr({ href: url, download: "" }).appendTo("body");
        $a[0].click();
        $a.remove();
    }
};

(function ($) {
    var forms = {};
    var formCount = 0;

    /** Values of a form's fields, filling of its fields and its posts. */
    function FormHandler($form, options) {
        this.$form = $form;
        this.options = options || {};
        this.values = {};
    }

    FormHandler.prototype.fields = function () {
        var form = this.$form[0];
        return this.$form.find("[name]").filter(function () { return $(this).closest("form")[0] === form; });
    };

    FormHandler.prototype.fill = function (data) {
        this.values = $.extend({}, data);
        this.fields().each((index, element) => {
            var $field = $(element), value = this.values[$field.attr("name")];
            if ($field.is("img"))
                $field.attr("src", value || "/Asset/image/empty.gif");
            else if ($field.is("span"))
                $field.text(value === undefined || value === null ? "" : value);
            else if (Array.isArray(value) || $field.data("values"))
                $field.data("values", (value || []).slice()).val((value || []).join(", ")).trigger("fill");
            else
                $field.val(value === undefined || value === null ? "" : String(value));
        });
        return this;
    };

    /** The data the form was filled with, overwritten by the values of its fields. */
    FormHandler.prototype.data = function () {
        var data = $.extend({}, this.values);
        this.fields().filter("input, select, textarea").each((index, element) => {
            var $field = $(element);
            data[element.name] = $field.data("values") || ($field.val() === "" ? null : $field.val());
        });
        return data;
    };

    FormHandler.prototype.ajax = function (options) {
        return app.ajax($.extend({}, options, { data: this.data() }));
    };

    $.fn.registerForm = function (name, form) {
        forms[name] = form;
        return this;
    };

    $.fn.resolveForm = function (name) {
        var form = forms[name];
        return form ? Promise.resolve({
            create: function (options) {
                var uid = "form" + (++formCount);
                var $form = $($.parseHTML(form.html.split("__FORMUID__").join(uid), document, true)).filter("form").first();
                var handler = new FormHandler($form.attr("data-form-uid", uid), options);
                $form.data("formHandler", handler);
                $.each(handler.options.events || {}, (event, callback) => $form.on(event, callback));
                handler.fill(handler.options.data || {});
                return $form;
            }
        }) : Promise.reject(new Error("Unknown form " + name));
    };

    $.fn.formHandler = function () {
        return this.closest("form").data("formHandler") || new FormHandler(this.closest("form"));
    };

    $.fn.inOverlay = function () {
        return this.closest(".overlay-panel").length > 0;
    };

    /** A click handler of the element alone: the click goes no further. */
    $.fn.setClick = function (callback) {
        return this.on("click", function (event) {
            event.preventDefault();
            event.stopPropagation();
            callback.call(this, event);
        });
    };

    $.fn.setDataSource = function (data) {
        return this.data("dataSource", data);
    };

    /** The element's data; given data replaces it, and a list item is rendered again as a new item in its place. */
    $.fn.dataSource = function (data) {
        if (arguments.length === 0)
            return this.data("dataSource");
        var render = this.data("renderView");
        return render ? render(data, this) : this.data("dataSource", data);
    };

    $.fn.checkboxDropDownList = function () {
        return this;
    };

    /** The overlay panel: "show" [$form, callback] puts a form in it, "close" empties it. */
    $.fn.overlayDetails = function () {
        return this.on("show", function (event, $form, callback) {
            if (event.target !== this) return;
            $(this).empty().append($form).addClass("open");
            callback && callback();
        }).on("close", function (event) {
            if (event.target !== this) return;
            $(this).removeClass("open").empty();
        });
    };

    /** Uploads chosen or dropped files as FileUpload fields. */
    $.fn.uploadElement = function (options) {
        function upload(files) {
            var batches = options.singleFileUploads ? Array.from(files).map(f => [f]) : [Array.from(files)];
            batches.filter(b => b.length > 0).forEach(batch => {
                var form = new FormData();
                batch.forEach(file => form.append("FileUpload", file, file.name));
                $.ajax({ url: options.url, type: "POST", data: form, processData: false, contentType: false, dataType: "json" })
                    .done(response => options.onDone && options.onDone(response))
                    .fail(xhr => app.alertBox("Oops", (xhr.responseJSON && xhr.responseJSON.Error) || app.messages.UnknownError, "error"));
            });
        }

        var $input = $("<input type='file' multiple class='hide'/>").on("change", function () {
            upload(this.files);
            this.value = "";
        });
        this.after($input).setClick(() => $input[0].click());
        if (options.dropZone) {
            options.dropZone.on("dragover", event => event.preventDefault())
                .on("drop", event => {
                    event.preventDefault();
                    upload(event.originalEvent.dataTransfer.files);
                });
        }
        return this;
    };

    /** Loads pages of items into the list while its scroll element is scrolled to the end. */
    $.fn.autoLoadMore = function (options) {
        var $list = this;
        var state = { pager: { page: 1, pagesize: 20 }, filter: null, loading: false, done: false, keys: {} };
        var $scroll = options.scrollElement || $list;

        function render(item, $old) {
            var $item = $("<li class='autoload'/>").data("renderView", render);
            $old ? $old.replaceWith($item) : $item.appendTo($list);
            options.onRenderView && options.onRenderView($item, item, state);
            return $item;
        }

        function load() {
            if (state.loading || state.done) return;
            state.loading = true;
            var request = state.request = app.ajax({
                url: options.url,
                data: { Page: state.pager.page, PageSize: state.pager.pagesize, Filter: state.filter }
            }).then(result => {
                if (request !== state.request) return;
                state.loading = false;
                if (!result.response.Succes) {
                    app.alertBox("Oops", result.response.Error || app.messages.UnknownError, "error");
                    return;
                }
                var items = result.response.Data || [];
                state.done = items.length < state.pager.pagesize;
                items.forEach(item => {
                    var key = options.uniqueField ? item[options.uniqueField] : null;
                    if (key !== null && state.keys[key]) return;
                    state.keys[key] = true;
                    render(item);
                });
                state.pager.page++;
                if (!state.done && $scroll[0].scrollHeight <= $scroll[0].clientHeight + 50)
                    load();
            });
        }

        $list.data("autoloadmore", state).addClass(options.parentClass || "").addClass("autoload-" + (options.layout || "Rows"))
            .on("reload", () => {
                state.pager.page = 1;
                state.loading = false;
                state.done = false;
                state.keys = {};
                $list.empty();
                load();
            });
        $scroll.on("scroll", () => {
            if ($scroll[0].scrollTop + $scroll[0].clientHeight >= $scroll[0].scrollHeight - 100)
                load();
        });
        if (options.initialLoad !== false)
            load();
        return $list;
    };

    /** "search" on the form, or its search button, loads the list again with the form's data as filter. */
    $.fn.autoLoadMoreFilter = function (options) {
        var $form = this;
        function search(event) {
            event && event.preventDefault();
            options.element.data("autoloadmore").filter = $form.formHandler().data();
            options.element.trigger("reload");
        }
        $form.on("search", search).on("submit", search);
        options.searchButton && options.searchButton.setClick(search);
        return this;
    };

    /** A tag editor with suggestions from the url (posted {search}); its values are the tags. */
    $.fn.placeHolderAutoComplete = function (options) {
        return this.each(function () {
            var $input = $(this).addClass("hide").data("values", $(this).data("values") || []);
            var $editor = $("<div class='tag-editor'/>").insertAfter($input);
            var $list = $("<datalist/>").attr("id", "suggestions-" + (++formCount));
            var $text = $("<input type='text' placeholder='Add tag'/>").attr("list", $list.attr("id"));

            function render() {
                $editor.children(".tag").remove();
                $input.data("values").forEach(tag => $("<span class='tag'/>").text(tag)
                    .append($("<a href='#' title='Remove'>&times;</a>").setClick(() => {
                        $input.data("values", $input.data("values").filter(t => t !== tag));
                        render();
                    })).insertBefore($text));
            }

            function add() {
                var tag = $text.val().trim();
                if (tag && $input.data("values").indexOf(tag) < 0)
                    $input.data("values").push(tag);
                $text.val("");
                render();
            }

            $text.on("keydown", event => {
                if (event.which === 13) {
                    event.preventDefault();
                    add();
                }
            }).on("input", () => {
                var search = $text.val();
                if (!search.trim()) return;
                app.ajax({ url: options.url, data: { search: search } }).then(result => {
                    $list.empty().append((result.response.Data || []).map(tag => $("<option/>").attr("value", tag)));
                });
            }).on("change", add);
            $editor.append($text, $list);
            $input.on("fill", render);
            render();
        });
    };
})(jQuery);
