namespace LMView.Class
{
    /// <summary>
    /// Title page of template 1: the layout of template 2.
    /// </summary>
    class TitleReport_PDF_Format_1 : TitleReport_PDF_Format_2
    {
    }
}
