/*
 * Declares the callback signature for handlers that receive a MessageEvent.
 */
namespace backlink.bkevent{
    public delegate void MessageEventHandler(object sender, MessageEvent e);
}
