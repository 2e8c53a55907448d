/*
 * Carries one text message as event data, fixed at construction and exposed read-only.
 */
using System;

namespace backlink.bkevent{
    public class MessageEvent : EventArgs{
        private string message;
        
        public MessageEvent(String _message):base(){
            this.message = _message;
        }

        public String Message{
            get{return message;}
        }
        
        /// <summary>
        /// Same result as calling the constructor directly.
        /// </summary>
        public static MessageEvent create(string msg){
            return new MessageEvent(msg);
        }
    }
}
