/*
 * Adds page numbers and footers to each page of a PDF built with iTextSharp by handling the
 * writer's page events. OnOpenDocument creates the font and placeholder templates. OnEndPage
 * writes "Page N of" and places a shared template, and OnCloseDocument fills that template with
 * the total page count once it is known. IsSecureVersion and IsReportInfoOn choose between a
 * centred number, a grey left-aligned number with a "Printed by" line, and the HeaderFooter
 * fields, so set them, along with HeaderFooter, before the pages they should affect are finished.
 */
namespace LMView.Class
{
    using System;
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using System.Globalization;

    public class ReportUtilityEventHelper : PdfPageEventHelper
    {
        /// <summary>
        /// The writer's direct content layer, drawn over the page body; captured in OnOpenDocument
        /// and reused on every page.
        /// </summary>
        private PdfContentByte objContentByte;
        /// <summary>
        /// A single template placed after "Page N of" on every page; because every page references
        /// the same template, the count written into it at close shows on all of them.
        /// </summary>
        private PdfTemplate objTemplate;
        private PdfTemplate footerTemplate;
        private BaseFont objBaseFont = null;
        /// <summary>
        /// Set through IsReportInfoOn. While it is true, each page that ends also draws the
        /// HeaderFooter fields and uses the black, centred page number even in the secure version.
        /// </summary>
        private bool bLastPage = false;
        private bool isSecureVersion = false;
        /// <summary>
        /// Captured again in OnOpenDocument, so every page shows the same print time.
        /// </summary>
        private DateTime dtPrintTime = System.DateTime.Now;
        private PdfTemplate objTemplateForLastPage;

        public override void OnOpenDocument( PdfWriter writer, Document document )
        {
            try
            {
                // Exceptions are caught and ignored, which leaves the font and templates unset for
                // the later events that use them.
                this.dtPrintTime = System.DateTime.Now;
                objBaseFont = BaseFont.CreateFont( "Helvetica", BaseFont.CP1252, BaseFont.NOT_EMBEDDED );
                // initialization of the template
                objContentByte = writer.DirectContent;
                objTemplate = objContentByte.CreateTemplate( 50, 50 );
                // A template as wide as the page and 50 points high, placed by both footer layouts
                // at the start of the first footer row.
                objTemplateForLastPage = objContentByte.CreateTemplate( document.PageSize.Width, 50 );
                footerTemplate = objContentByte.CreateTemplate( 50, 50 );
            }
            catch ( Exception )
            {
            }
        }
        public Header_Footer HeaderFooter
        {
            get;
            set;
        }
        public override void OnStartPage( PdfWriter writer, Document document )
        {
        }

        public override void OnEndPage( PdfWriter writer, Document document )
        {
            base.OnEndPage( writer, document );

            // The footer fields are drawn before the page number, so both land on the same page;
            // HeaderFooter must be assigned whenever the flag is on.
            if ( bLastPage )
                FooterOnLastPage( writer, document );

            // Pages in the non-secure version, and any page with the report-info flag set, get a
            // black 8-point number that starts 25 points left of the page centre. Other pages in
            // the secure version get a grey left-aligned number and a right-aligned "Printed by"
            // line.
            if ( isSecureVersion == false || bLastPage )
            {
                int pageN = writer.PageNumber;
                String text = "Page " + pageN.ToString() + " of ";
                // The label's width at 8 points is where the total-page template goes, just after
                // "of ". On a 595-point-wide page the text starts at 595 / 2 − 25 = 272.5 and the
                // template at 272.5 + len, 15 points above the bottom.
                float len = objBaseFont.GetWidthPoint( text, 8 );

                Rectangle pageSize = document.PageSize;

                objContentByte.SetRgbColorFill( 0, 0, 0 );
                objContentByte.BeginText();
                objContentByte.SetFontAndSize( objBaseFont, 8 );
                objContentByte.SetTextMatrix( pageSize.GetLeft( pageSize.Width / 2 - 25 ), pageSize.GetBottom( 15 ) );
                objContentByte.ShowText( text );
                objContentByte.EndText();
                objContentByte.AddTemplate( objTemplate, pageSize.GetLeft( pageSize.Width / 2 - 25 ) + len, pageSize.GetBottom( 15 ) );
            }
            else
            {
                int pageN = writer.PageNumber;
                String text = "Page " + pageN.ToString() + " of ";
                float len = objBaseFont.GetWidthPoint( text, 8 );

                Rectangle pageSize = document.PageSize;

                // SetRgbColorFill here takes 0–255 components, so 100, 100, 100 gives a dark grey.
                objContentByte.SetRgbColorFill( 100, 100, 100 );

                objContentByte.BeginText();
                objContentByte.SetFontAndSize( objBaseFont, 8 );
                objContentByte.SetTextMatrix( pageSize.GetLeft( 40 ), pageSize.GetBottom( 15 ) );
                objContentByte.ShowText( text );
                objContentByte.EndText();
                objContentByte.AddTemplate( objTemplate, pageSize.GetLeft( 40 ) + len, pageSize.GetBottom( 15 ) );

                objContentByte.BeginText();
                objContentByte.SetFontAndSize( objBaseFont, 8 );
                // Uses the static ReportConstants.sReportGeneratedBy, which
                // ReportInputs.ReportGeneratedBy sets, and the invariant culture, so the date text
                // does not change with the machine's locale.
                objContentByte.ShowTextAligned( PdfContentByte.ALIGN_RIGHT, "Printed by " + ReportConstants.sReportGeneratedBy + " on " + dtPrintTime.ToString( ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture ), pageSize.GetRight( 40 ), pageSize.GetBottom( 15 ), 0 );
                objContentByte.EndText();
            }
        }

        public override void OnCloseDocument( PdfWriter writer, Document document )
        {
            // OnEndPage has already run for the last page and the writer's page number has moved
            // on by one, so PageNumber − 1 is the total. Writing it once into the shared template
            // completes "of N" on every page.
            base.OnCloseDocument( writer, document );
            objTemplate.BeginText();
            objTemplate.SetFontAndSize( objBaseFont, 8 );
            objTemplate.SetTextMatrix( 0, 0 );
            objTemplate.ShowText( ( writer.PageNumber - 1 ).ToString() ?? "" );
            objTemplate.EndText();
        }

        /// <summary>
        /// Write-only. OnEndPage reads it as each page ends, so switching it on partway through the
        /// document adds the footer fields only to the pages that come after.
        /// </summary>
        public bool IsReportInfoOn
        {
            set
            {
                bLastPage = value;
            }
        }

        public bool IsSecureVersion
        {
            set
            {
                isSecureVersion = value;
            }
        }

        /// <summary>
        /// Sets the shared objTemplate to page width and 150 points high before choosing a layout;
        /// that template also carries the total page count, and it is one object referenced by
        /// every page.
        /// </summary>
        private void FooterOnLastPage( PdfWriter writer, Document document )
        {
            Rectangle pageSize = document.PageSize;
            objContentByte.SetRgbColorFill( 0, 0, 0 );
            objTemplate.Width = pageSize.Width;
            objTemplate.Height = 150;

            // Picks the three-row layout when field 2 or field 3 has a name with at least two
            // semicolons, that is three or more parts, such as "Reviewed by;Role;Date". In every
            // other case it uses the two-row layout.
            if ( ( this.HeaderFooter.FooterFields()?.Count > 2 && this.HeaderFooter.FooterFields()[2].Name().Split( ';' ).Length > 2 ) || ( this.HeaderFooter.FooterFields()?.Count > 3 && this.HeaderFooter.FooterFields()[3].Name().Split( ';' ).Length > 2 ) )
                FooterWithMoreThenTwoLine( document );
            else
                FooterWithTwoLine( document );
        }

        /// <summary>
        /// Lays the fields out in a 2 × 2 grid: fields 0 and 1 at 40 points above the bottom,
        /// fields 2 and 3 at 15, with the left column 33 points from the left edge and the right
        /// column 200 points from the right. A field with an empty name still writes an empty text,
        /// and fields after index 3 are not drawn.
        /// </summary>
        private void FooterWithTwoLine( Document document )
        {
            String text = "";
            Rectangle pageSize = document.PageSize;
            if ( this.HeaderFooter.FooterFields().Count > 0 )
            {
                if ( this.HeaderFooter.FooterFields()[0].Name().Length > 0 )
                {
                    // Each cell reads "Name : Value".
                    text = this.HeaderFooter.FooterFields()[0].Name() + " : " + this.HeaderFooter.FooterFields()[0].Value();
                } else text = "";

                objContentByte.BeginText();
                objContentByte.SetFontAndSize( objBaseFont, 8 );
                objContentByte.SetTextMatrix( pageSize.GetLeft( 33 ), pageSize.GetBottom( 40 ) );
                objContentByte.ShowText( text );
                objContentByte.EndText();
            }
            objContentByte.AddTemplate( objTemplateForLastPage, pageSize.GetLeft( 33 ), pageSize.GetBottom( 40 ) );

            if ( this.HeaderFooter.FooterFields().Count > 1 )
            {
                if ( this.HeaderFooter.FooterFields()[1].Name().Length > 0 )
                {
                    text = this.HeaderFooter.FooterFields()[1].Name() + " : " + this.HeaderFooter.FooterFields()[1].Value();
                } else text = "";

                objContentByte.BeginText();
                objContentByte.SetFontAndSize( objBaseFont, 8 );
                objContentByte.SetTextMatrix( pageSize.GetLeft( pageSize.Width - 200 ), pageSize.GetBottom( 40 ) );
                objContentByte.ShowText( text );
                objContentByte.EndText();
            }

            if ( this.HeaderFooter.FooterFields().Count > 2 )
            {
                if ( this.HeaderFooter.FooterFields()[2].Name().Length > 0 )
                {
                    text = this.HeaderFooter.FooterFields()[2].Name() + " : " + this.HeaderFooter.FooterFields()[2].Value();
                } else text = "";
                objContentByte.BeginText();
                objContentByte.SetFontAndSize( objBaseFont, 8 );
                objContentByte.SetTextMatrix( pageSize.GetLeft( 33 ), pageSize.GetBottom( 15 ) );
                objContentByte.ShowText( text );
                objContentByte.EndText();
            }

            if ( this.HeaderFooter.FooterFields().Count > 3 )
            {
                if ( this.HeaderFooter.FooterFields()[3].Name().Length > 0 )
                {
                    text = this.HeaderFooter.FooterFields()[3].Name() + " : " + this.HeaderFooter.FooterFields()[3].Value();
                } else text = "";
                objContentByte.BeginText();
                objContentByte.SetFontAndSize( objBaseFont, 8 );
                objContentByte.SetTextMatrix( pageSize.GetLeft( pageSize.Width - 200 ), pageSize.GetBottom( 15 ) );
                objContentByte.ShowText( text );
                objContentByte.EndText();
            }
        }

        /// <summary>
        /// Three rows: fields 0 and 1 at 40 points, the first ';' part of fields 2 and 3 with their
        /// value at 28, and the second part alone at 15. Any later parts are not drawn. For
        /// example, the name "Approved by;QA" with value "X" gives "Approved by : X" at 28 and "QA"
        /// at 15.
        /// </summary>
        private void FooterWithMoreThenTwoLine( Document document )
        {
            String text = "";
            Rectangle pageSize = document.PageSize;

            if ( this.HeaderFooter.FooterFields().Count > 0 )
            {
                if ( this.HeaderFooter.FooterFields()[0].Name().Length > 0 )
                {
                    text = this.HeaderFooter.FooterFields()[0].Name() + " : " + this.HeaderFooter.FooterFields()[0].Value();
                } else text = "";

                objContentByte.BeginText();
                objContentByte.SetFontAndSize( objBaseFont, 8 );
                objContentByte.SetTextMatrix( pageSize.GetLeft( 33 ), pageSize.GetBottom( 40 ) );
                objContentByte.ShowText( text );
                objContentByte.EndText();
            }

            objContentByte.AddTemplate( objTemplateForLastPage, pageSize.GetLeft( 33 ), pageSize.GetBottom( 40 ) );

            if ( this.HeaderFooter.FooterFields().Count > 1 )
            {
                if ( this.HeaderFooter.FooterFields()[1].Name().Length > 0 )
                {
                    text = this.HeaderFooter.FooterFields()[1].Name() + " : " + this.HeaderFooter.FooterFields()[1].Value();
                } else text = "";
                objContentByte.BeginText();
                objContentByte.SetFontAndSize( objBaseFont, 8 );
                objContentByte.SetTextMatrix( pageSize.GetLeft( pageSize.Width - 200 ), pageSize.GetBottom( 40 ) );
                objContentByte.ShowText( text );
                objContentByte.EndText();
            }

            if ( this.HeaderFooter.FooterFields().Count > 2 )
            {
                // Split always returns at least one element, so this check passes; an empty first
                // part leaves a blank line.
                string[] s = this.HeaderFooter.FooterFields()[2].Name().Split( ';' );
                if ( s.Length > 0 )
                {
                    String s1 = s[0];
                    if ( s1.Length > 0 )
                    {
                        text = s1 + " : " + this.HeaderFooter.FooterFields()[2].Value();
                    } else text = "";
                    objContentByte.BeginText();
                    objContentByte.SetFontAndSize( objBaseFont, 8 );
                    objContentByte.SetTextMatrix( pageSize.GetLeft( 33 ), pageSize.GetBottom( 28 ) );
                    objContentByte.ShowText( text );
                    objContentByte.EndText();
                }
            }

            if ( this.HeaderFooter.FooterFields().Count > 3 )
            {
                string[] s2 = this.HeaderFooter.FooterFields()[3].Name().Split( ';' );
                if ( s2.Length > 0 )
                {
                    String s3 = s2[0];
                    if ( s3.Length > 0 )
                    {
                        text = s3 + " : " + this.HeaderFooter.FooterFields()[3].Value();
                    } else text = "";
                    objContentByte.BeginText();
                    objContentByte.SetFontAndSize( objBaseFont, 8 );
                    objContentByte.SetTextMatrix( pageSize.GetLeft( pageSize.Width - 200 ), pageSize.GetBottom( 28 ) );
                    objContentByte.ShowText( text );
                    objContentByte.EndText();
                }
            }

            // The lower line for field 2 is drawn only when its name is non-empty and contains a
            // ';', and it shows the second part without the value.
            if ( this.HeaderFooter.FooterFields().Count > 2 )
            {
                if ( this.HeaderFooter.FooterFields()[2].Name().Length > 0 )
                {
                    string[] s2 = this.HeaderFooter.FooterFields()[2].Name().Split( ';' );
                    if ( s2.Length > 1 )
                    {
                        String s3 = s2[1];
                        {
                            objContentByte.BeginText();
                            objContentByte.SetFontAndSize( objBaseFont, 8 );
                            objContentByte.SetTextMatrix( pageSize.GetLeft( 33 ), pageSize.GetBottom( 15 ) );
                            objContentByte.ShowText( s3 );
                            objContentByte.EndText();
                        }
                    }
                }
            }

            if ( this.HeaderFooter.FooterFields().Count > 3 )
            {
                if ( this.HeaderFooter.FooterFields()[3].Name().Length > 0 )
                {
                    string[] s2 = this.HeaderFooter.FooterFields()[3].Name().Split( ';' );
                    if ( s2.Length > 1 )
                    {
                        String s3 = s2[1];
                        {
                            objContentByte.BeginText();
                            objContentByte.SetFontAndSize( objBaseFont, 8 );
                            objContentByte.SetTextMatrix( pageSize.GetLeft( pageSize.Width - 200 ), pageSize.GetBottom( 15 ) );
                            objContentByte.ShowText( s3 );
                            objContentByte.EndText();
                        }
                    }
                }
            }
        }
    }
}
