/* $(el).jqprint(): prints the elements' HTML alone, through a hidden frame. */
(function ($) {
    $.fn.jqprint = function () {
        var frame = $('<iframe style="position:absolute;width:0;height:0;border:0"></iframe>').appendTo('body')[0];
        var doc = frame.contentWindow.document;
        doc.open();
        doc.write('<html><head></head><body>' + this.map(function () { return this.outerHTML; }).get().join('') + '</body></html>');
        doc.close();
        frame.contentWindow.focus();
        frame.contentWindow.print();
        setTimeout(function () { $(frame).remove(); }, 1000);
        return this;
    };
})(jQuery);
