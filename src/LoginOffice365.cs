using System.Collections.Generic;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Paravit;
using SevenZip;

namespace NormeVo
{
    /// <summary>
    /// Signs in to Office 365.
    /// </summary>
    public class LoginOffice365 : Form
    {
        public string SERVER { get; set; }
        public object exchange_client { get; set; }
        public List<UserMailBox> MailBoxList { get; set; }
        public string usertype { get; set; }
        public string username { get; set; }
        public bool connecting_thread { get; set; }
        public object access_paramiter { get; set; }
    }
}
