namespace backlink.Utility
{
    public interface IShowUserInput
    {
        string getUrl { get; set; }
        ValidateMessage getUserInput();
    }

    /// <summary>
    /// What the user typed into a validation dialog, and the cookie of the page it showed.
    /// </summary>
    public class ValidateMessage
    {
        public ValidateMessage(string userInput, string cookie)
        {
            getUserInput = userInput;
            getCookie = cookie;
        }

        public string getUserInput { get; private set; }
        public string getCookie { get; private set; }
    }
}
