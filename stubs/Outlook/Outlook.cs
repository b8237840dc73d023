// Stands in for Microsoft.Office.Interop.Outlook (the Outlook object model): only the members the add-in
// calls, as plain objects holding what Outlook would hold. The example host fills them in.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olContactItem = 2 }

    public class _Application
    {
        public Explorer Explorer;
        public Inspector Inspector;
        public Explorer ActiveExplorer() { return Explorer; }
        public Inspector ActiveInspector() { return Inspector; }
    }

    public class Explorer
    {
        public MAPIFolder CurrentFolder { get; set; }
        public Selection Selection { get; } = new Selection();
    }

    public class Inspector
    {
        public object CurrentItem { get; set; }
    }

    public class MAPIFolder
    {
        public OlItemType DefaultItemType { get; set; }
    }

    // Outlook counts selected items from 1.
    public class Selection : List<object>
    {
        /// <summary>
        /// An index of 0 or past Count throws ArgumentOutOfRangeException here, where Outlook
        /// raises a COM error instead.
        /// </summary>
        public new object this[int index] { get { return base[index - 1]; } }
    }

    public class ContactItem
    {
        public string FullName { get; set; }
        public string AssistantTelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string ISDNNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string PagerNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public string TelexNumber { get; set; }
        public string TTYTDDTelephoneNumber { get; set; }
    }
}
