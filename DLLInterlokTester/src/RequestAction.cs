/*
 * A plain holder that pairs a RequestedActionType with an action string, settable through the
 * constructor or the properties.
 */
using System;
using System.Windows.Forms;
using System.Web.Services;
using System.Management;
using System.Web;

namespace DLLInterlokTester
{
    public class RequestAction
    {
        public RequestAction()
        {

        }
        public RequestAction(RequestedActionType type, string action)
        {
            this.type = type;
            this.action = action;
        }                

        /// <summary>
        /// The defaults mean a parameterless instance reports None with an empty action.
        /// </summary>
        private RequestedActionType type = RequestedActionType.None;
        private string action = "";
        public string Action
        {
            get { return action; }
            set { action = value; }
        }
        public RequestedActionType Type
        {
            get { return type; }
            set { type = value; }
        }
    }
}
