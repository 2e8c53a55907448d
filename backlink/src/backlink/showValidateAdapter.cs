/*
 * Opens a modal ShowValidate dialog for getUrl and wraps the text the user typed, together with
 * the dialog's cookie, in a ValidateMessage.
 */
using backlink.Utility;

namespace backlink
{
    public class showValidateAdapter : IShowUserInput
    {
        public string getUrl { get; set; }
        public ValidateMessage getUserInput()
        {
            ShowValidate sv = new ShowValidate(getUrl);
            sv.ShowDialog();
            return new  ValidateMessage(sv.getUserInput, sv.getCookie);
        }
    }
}
