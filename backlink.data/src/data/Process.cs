namespace backlink.data
{
    /// <summary>
    /// A job, with the article that it posts.
    /// </summary>
    public interface IProcess
    {
        string getName { get; }
        string getTitle { get; set; }
        string getContent { get; set; }
    }
}

namespace backlink.data.job
{
    public class Process : backlink.data.IProcess
    {
        public string getId { get; set; }
        public string getName { get; set; }
        public string getTitle { get; set; }
        public string getContent { get; set; }
    }
}
