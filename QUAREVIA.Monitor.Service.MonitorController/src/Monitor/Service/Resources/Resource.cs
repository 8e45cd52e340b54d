namespace QUAREVIA.Monitor.Service.Resources
{
    /// <summary>
    /// The monitor's texts.
    /// </summary>
    public static class Resource
    {
        public static string BlankCommentRowCaption
        {
            get { return "Blank row"; }
        }
    }
}
