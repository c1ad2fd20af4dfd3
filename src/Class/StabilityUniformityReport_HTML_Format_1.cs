/*
 * HTML variant of the stability report: generating into a document adds nothing, and the string
 * overload throws NotSupportedException.
 */
using System;
using iTextSharp.text;

namespace LMView.Class
{
    class StabilityUniformityReport_HTML_Format_1 : StabilityUniformityReport
    {
        internal override void Generate(Document document)
        {
        }

        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
