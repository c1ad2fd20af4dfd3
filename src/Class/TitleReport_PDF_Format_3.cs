namespace LMView.Class
{
    /// <summary>
    /// Title page of templates 3 and 4: the layout of template 2.
    /// </summary>
    class TitleReport_PDF_Format_3 : TitleReport_PDF_Format_2
    {
    }
}
