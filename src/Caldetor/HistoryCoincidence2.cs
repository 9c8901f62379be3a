namespace Caldetor
{
    /// <summary>
    /// A plain mirror of the HistoryCoincidence message: another user who has the document open.
    /// </summary>
    public class HistoryCoincidence2
    {
        public string UserName { get; set; } = "";
    }
}
