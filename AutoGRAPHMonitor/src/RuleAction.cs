/*
 * Serializable notification options for a fired rule (journal, popup, mail, ICQ, Jabber, SMS),
 * plus recipient lists derived from them. ValidateActions must run before the Mails, ICQs, Jabbers
 * and SMSs arrays or the IsValid flags are read; until then the arrays are null and the flags
 * false.
 */
#region usings

using System;
using System.Linq;
using AGInterfaces.Extenders;

#endregion

namespace AutoGRAPHMonitor
{
    /// <summary>
    /// Действия по срабатыванию правила
    /// </summary>
    [Serializable]
    public class RuleAction
    {
        #region Properties

        public bool IsJournal { get; set; }
        public bool IsPopup { get; set; }
        public int PopupSeverity { get; set; }
        public bool IsMail { get; set; }
        public string Mail { get; set; }
        public bool IsICQ { get; set; }
        public string ICQ { get; set; }
        public bool IsJabber { get; set; }
        public string Jabber { get; set; }
        public bool IsSMS { get; set; }
        public string SMS { get; set; }
        public DateTime IgnorePeriod { get; set; }
        public string MessageTemplate { get; set; }

        #endregion

        public void ValidateActions()
        {
            // Every channel string is parsed the same way. Null becomes empty, the text is split
            // on commas with empty pieces dropped, and each piece is trimmed. Only pieces that
            // pass the channel's validity extension are kept. For example, Mail = "one, two,,"
            // yields "one" and "two" before validation. The flag is true only if at least one
            // entry survives.
            Mails = (Mail ?? "").Split(SPLITTER, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()).Where(
                p => p.IsValidEmail()).ToArray();
            IsValidMail = Mails.Any();
            ICQs = (ICQ ?? "").Split(SPLITTER, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()).Where(
                p => p.IsValidICQ()).ToArray();
            IsValidICQ = ICQs.Any();
            SMSs = (SMS ?? "").Split(SPLITTER, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()).Where(
                p => p.IsValidPhone()).ToArray();
            IsValidSMS = SMSs.Any();
            Jabbers = (Jabber ?? "").Split(SPLITTER, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()).Where(
                p => p.IsValidJabber()).ToArray();
            IsValidJabber = Jabbers.Any();
        }

        #region Заполняются при первой необходимости

        public string[] Mails;
        public string[] ICQs;
        public string[] Jabbers;
        public string[] SMSs;
        private static readonly char[] SPLITTER = new[] {','};
        public bool IsValidMail;
        public bool IsValidICQ;
        public bool IsValidJabber;
        public bool IsValidSMS;

        #endregion

        /// <summary>
        /// Always returns an empty string, so RuleSetting.ToString ends with its arrow when an
        /// action is present.
        /// </summary>
        public override string ToString()
        {
            return "";
        }
    }
}
