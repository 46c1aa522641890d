/*
 * Holds the monitoring state for one gantt element or group: its schema, its parameters, the rules
 * attached to it, the time from which data is next processed, and a per-rule throttle.
 * LastDataTime reads as five minutes ago until it is set, and it never stores a time more than six
 * hours old at the moment of assignment. isTooFast lets each rule pass at most once per 60 seconds
 * and locks its dictionary, so concurrent calls see one consistent timestamp per rule.
 * RuleContainer pairs one rule with a parameter and resolves the elements that rule links to once,
 * at construction.
 */
#region usings

using System;
using System.Collections.Generic;
using AGInterfaces;

#endregion

namespace AutoGRAPHMonitor
{
    /// <summary>
    /// Класс для элемента ганта/группы элементов.
    /// </summary>
    public class ItemContainer
    {
        #region Поля и св-ва

        private readonly TimeSpan DEF_BACK_PERIOD = TimeSpan.FromMinutes(5);
        private readonly TimeSpan DEF_MAX_PERIOD = TimeSpan.FromHours(6);

        /// <summary>
        /// Время последней обработки <see cref="System.DateTime"/>
        /// </summary>
        public DateTime LastDataTime
        {
            // Until a value is assigned, the fallback is recomputed on each read, so it moves with
            // the clock: read at 12:00 it gives 11:55, read at 12:10 it gives 12:05.
            get { return lastDataTime ?? DateTime.Now.Subtract(DEF_BACK_PERIOD); }
            set
            {
                // The clamp applies only at assignment: setting a time ten hours back stores now
                // minus six hours, but a stored value is not re-clamped later and can age past six
                // hours if nothing sets it again.
                var d = DateTime.Now.Subtract(DEF_MAX_PERIOD);
                lastDataTime = value < d ? d : value;
            }
        }

        # region Триггеры выполнения правил
        private readonly Dictionary<Guid, DateTime> LastInvoked = new Dictionary<Guid, DateTime>();

        private readonly TimeSpan TS_PAUSE = TimeSpan.FromSeconds(60);

        #endregion

        /// <summary>
        /// Флаг ограничения на вызов события. Если не истек TimeSpan
        /// </summary>
        /// <returns>Истинна, если нельзя обработать данные по правилу</returns>
        public bool isTooFast(Guid ruleID)
        {
            var now = DateTime.Now;
            lock (LastInvoked)
            {
                DateTime dt;
                // The first call for a rule records the time and is allowed. Later calls inside 60
                // seconds are refused without updating the stored time, so the window runs from
                // the last allowed call: allowed at 0 s, refused at 30 s and 59 s, allowed at 60
                // s, which restarts the window.
                if (LastInvoked.TryGetValue(ruleID, out dt))
                {
                    var ts = now.Subtract(dt);
                    if (ts < TS_PAUSE)
                        return true;

                    LastInvoked[ruleID] = now;
                    return false;
                }

                LastInvoked.Add(ruleID, now);
            }

            return false;
        }

        public readonly Guid SchemaID;
        public int IDC;
        public int IDCAR;
        public readonly GroupOrElementInfo Item;
        public OnlineInfo oi;
        public readonly Dictionary<string, DevPrmInfo> AllParms;
        public readonly List<RuleContainer> Rules;
        #endregion

        private DateTime? lastDataTime;

        public ItemContainer(Guid schemaUID, GroupOrElementInfo item, Dictionary<string, DevPrmInfo> parms)
        {
            SchemaID = schemaUID;
            Item = item;
            AllParms = parms;
            Rules = new List<RuleContainer>();
        }
    }

    public sealed class RuleContainer
    {
        public readonly RuleSetting Rule;
        public readonly DevPrmInfo prmInfo;
        public readonly Dictionary<Guid, ElementItem> LinkedItems;
        public readonly ElementItemContainer elementsContainer;

        public RuleContainer(RuleSetting rule, DevPrmInfo prmInfo, ElementItemContainer elementsContainer)
        {
            Rule = rule;
            this.prmInfo = prmInfo;
            // Linked items are looked up once here from the element set that elementsContainer
            // returns for prmInfo.onStatusesDefined; a rule whose Value1 is not a Guid gets an
            // empty map.
            LinkedItems = rule.GetLinkedElements(elementsContainer[prmInfo.onStatusesDefined]);
            this.elementsContainer = elementsContainer;
        }
    }
}
