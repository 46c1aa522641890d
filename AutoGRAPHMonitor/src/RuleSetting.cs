/*
 * Finds the moments when a series of parameter samples crosses a rule's condition.
 * GetSwitchIndexes walks neighbouring sample pairs and unwraps Quadro<Guid> values to their q1
 * Guid. It converts the rule's thresholds to the runtime type of the first sample, then asks a
 * comparer, picked by condition and by that type, whether each pair is a transition; each hit
 * becomes a SwitchPointInfo. RuleSettingComparers keeps those comparers in five tables keyed by
 * sample type; a comparer fires only on the step into its condition, never on later samples that
 * stay in it. GetLinkedElements supplies the element set that Guid comparers also treat as
 * matches.
 */
#region usings

using System;
using System.Collections.Generic;
using System.Linq;
using AGInterfaces;
using AGInterfaces.Extenders;

#endregion

namespace AutoGRAPHMonitor
{
    /// <summary>
    /// Правило срабатывания событий
    /// </summary>
    [Serializable]
    public class RuleSetting
    {
        #region Properties

        /// <summary>
        /// ID правила
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// Название или идентификатор наблюдаемого параметра
        /// </summary>
        public string Parameter { get; set; }

        /// <summary>
        /// Тип условия срабатывания для наблюдаемого параметра
        /// </summary>
        public int Condition { get; set; }

        /// <summary>
        /// Сравниваемое с текущим значением наблюдаемого параметра значение (только для типов условий, отличных от "Диапазон значений")
        /// </summary>
        public object Value1 { get; set; }

        /// <summary>
        /// Верхняя граница для сравнения с текущим значением наблюдаемого параметра (только для типа условия "Диапазон значений")
        /// </summary>
        public object Value2 { get; set; }

        /// <summary>
        /// Действия по срабатыванию правила
        /// </summary>
        public RuleAction Action { get; set; }

        /// <summary>
        /// Использовать ли правило при формировании файла релизации
        /// </summary>
        public bool IsWEB { get; set; }

        /// <summary>
        /// Использовать ли правило в основной программе
        /// </summary>
        public bool IsDesktop { get; set; }

        /// <summary>
        /// Важность срабатывания правила
        /// </summary>
        public int Severity { get; set; }

        #endregion

        /// <summary>
        /// Возвращает массив точек срабатывания правила
        /// </summary>
        public SwitchPointInfo[] GetSwitchIndexes(Array values, DateTime[] dtUTC, Coordinates[] crds,
            LocationAddr[] address, Dictionary<Guid, ElementItem> linkedObjects, IAutoGRAPHShell shellProvider)
        {
            // Null or empty input gives an empty result. A single sample also gives none, since
            // the loop below starts at 1 and every point needs a previous sample.
            if (values == null || values.Length <= 0)
                return new SwitchPointInfo[0];

            // The first sample only serves as the initial previous value and fixes the comparison
            // type; it can never be reported itself.
            object prev = values.GetValue(0);

            // The Condition integer selects one of the five comparer tables; a value that is not a
            // registered RuleType key makes this dictionary indexer throw KeyNotFoundException.
            var typeComparers = RuleSettingComparers.Comparers[(RuleType) Condition];
            // Guid mode is chosen when the threshold is a Guid or the first sample is a
            // Quadro<Guid>; later samples are not inspected for this choice.
            var isQuadro = Value1 is Guid || prev is Quadro<Guid>;
            // In Guid mode, any sample that is a Quadro<Guid> is replaced by its q1 field and
            // anything else passes through; outside Guid mode, samples pass through unchanged.
            var toRealCode = isQuadro
                                 ? new Func<object, object>(
                                       o => (o is Quadro<Guid>) ? ((Quadro<Guid>) o).q1 : o)
                                 : new Func<object, object>(o => o);
            prev = toRealCode(prev);
            // The runtime type of the first unwrapped sample decides both the threshold conversion
            // and the comparer. Every later sample must unwrap to the same type, because the
            // comparers unbox with direct casts.
            var convType = prev.GetType();
            // Value1 is converted with Convert.ChangeType; for example, a stored string "5"
            // becomes int 5 when the samples are int. This runs before the comparer lookup below,
            // so a Value1 that cannot be converted throws instead of yielding an empty result.
            var paramValue = Convert.ChangeType(Value1, convType);
            // The upper bound is converted only for Range rules; under every other condition the
            // comparers receive null as paramValue2.
            var paramValue2 = Condition == ((int) RuleType.Range) ? Convert.ChangeType(Value2, convType) : null;

            // Sample types without an entry in the chosen table produce no points. Examples are
            // string samples under LessThan or MoreThan, and short, long, bool or string samples
            // under Range.
            if (!typeComparers.ContainsKey(convType))
                return new SwitchPointInfo[0];

            var comp = typeComparers[convType];
            List<SwitchPointInfo> res = new List<SwitchPointInfo>();
            // Each step compares sample i with sample i-1, so every adjacent pair is tested once.
            // For Equal with int samples and Value1 = 5, the values 3,5,5,2,5 give hits at i = 1
            // (3→5) and i = 4 (2→5). At i = 2 the value stays at 5 and is not reported.
            for (int i = 1; i < values.Length; i++)
            {
                // Unwrapping applies to every sample, so a series mixing Quadro<Guid> and plain
                // Guid values compares as Guids throughout.
                var current = toRealCode.Invoke(values.GetValue(i));
                // A hit records index i together with dtUTC[i] and crds[i], so those arrays must
                // be at least as long as values. address may be null, and then LocationAddr.Empty
                // is stored for every point.
                if (comp(current, prev, paramValue, paramValue2, linkedObjects))
                    res.Add(new SwitchPointInfo(i, dtUTC[i], prev, current, crds[i],
                                                address != null ? address[i] : LocationAddr.Empty));

                // prev advances on every step, hit or not, so each comparison uses the immediately
                // preceding sample.
                prev = current;
            }

            return res.ToArray();
        }

        /// <summary>
        /// Возвращает коллекцию элементов, связанных в условиях срабатывания
        /// </summary>
        /// <returns></returns>
        public Dictionary<Guid, ElementItem> GetLinkedElements(Dictionary<Guid, ElementItem> elements)
        {
            Dictionary<Guid, ElementItem> res = new Dictionary<Guid, ElementItem>();
            // Only a Guid threshold refers to an element; any other Value1 means the rule links
            // nothing, and an empty map is returned.
            if (!(Value1 is Guid))
                return res;

            ElementItem item;
            var exists = elements.TryGetValue((Guid) Value1, out item);
            // A Guid that is not in the supplied elements also yields an empty map rather than an
            // exception.
            if (!exists)
                return new Dictionary<Guid, ElementItem>();

            // The found item's From collection is flattened with no filter passed, and the
            // elements it yields become the linked set.
            var linkedElements = item.From.Flatten((Func<GroupOrElementInfo, bool>) null);
            // Keys are each element's GUID and values are new ElementItem wrappers. Two flattened
            // entries with the same GUID make ToDictionary throw ArgumentException.
            return linkedElements.ToDictionary(p => p.GUID, p => new ElementItem(p));
        }

        public override string ToString()
        {
            // For example, this builds "Speed: MoreThan, 90 => " and trims it to "Speed: MoreThan,
            // 90 =>", because RuleAction.ToString returns empty. A Condition that matches no
            // RuleType member prints as its number.
            return (Parameter + ": " + ((RuleType) Condition) + ", " + Value1 + " => " +
                    (Action == null ? "" : Action.ToString())).Trim();
        }
    }

    /// <summary>
    /// Comparers maps each RuleType to a table keyed by sample type. Each ComparerDelegate takes
    /// the current sample, the previous sample, the threshold, the upper bound and the linked
    /// elements, and returns true only when the pair is a reportable switch. The delegates are
    /// written per type because values arrive boxed as object and must be unboxed to their exact
    /// type before the comparison operators apply.
    /// </summary>
    internal static class RuleSettingComparers
    {
        #region ComparerEqual

        /// <summary>
        /// Equal fires on entry: the current sample equals the threshold while the previous one did
        /// not. With threshold 1, the pair 0→1 is true, while 1→1 and 1→0 are false.
        /// </summary>
        private static readonly ComparerDelegate ce_byte =
            (c, p, pv, pv2, se) => ((byte) c == (byte) pv && !((byte) pv == (byte) p));

        /// <summary>
        /// Bool works the same way: with threshold true, only false→true fires.
        /// </summary>
        private static readonly ComparerDelegate ce_bool =
            (c, p, pv, pv2, se) => ((bool) c == (bool) pv && !((bool) pv == (bool) p));

        private static readonly ComparerDelegate ce_short =
            (c, p, pv, pv2, se) => ((short) c == (short) pv && !((short) pv == (short) p));

        private static readonly ComparerDelegate ce_int =
            (c, p, pv, pv2, se) => ((int) c == (int) pv && !((int) pv == (int) p));

        private static readonly ComparerDelegate ce_long =
            (c, p, pv, pv2, se) => ((long) c == (long) pv && !((long) pv == (long) p));

        /// <summary>
        /// String equality ignores case, so with threshold "On" a change from "off" to "ON" fires,
        /// while "on" to "ON" does not. The as-casts turn a non-string into null, and
        /// String.Compare treats two nulls as equal and null as less than any string.
        /// </summary>
        private static readonly ComparerDelegate ce_string =
            (c, p, pv, pv2, se) => String.Compare(c as string, pv as string, true) == 0 &&
                                   String.Compare(pv as string, p as string, true) != 0;

        private static readonly ComparerDelegate ce_double =
            (c, p, pv, pv2, se) => ((double) c == (double) pv && !((double) pv == (double) p));

        /// <summary>
        /// DateTime equality compares ticks only, so two values with the same ticks but a different
        /// Kind count as equal.
        /// </summary>
        private static readonly ComparerDelegate ce_DateTime =
            (c, p, pv, pv2, se) => ((DateTime) c == (DateTime) pv && (DateTime) pv != (DateTime) p);

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this reads: current equals the threshold and
        /// previous did not, or current is among the linked elements and previous was not. The
        /// linked map is read whenever the first part is false, so it must not be null for Guid
        /// rules.
        /// </summary>
        private static readonly ComparerDelegate ce_Guid =
            (c, p, pv, pv2, se) => (Guid) c == (Guid) pv && (Guid) pv != (Guid) p ||
                              se.ContainsKey((Guid) c) && !se.ContainsKey((Guid) p);

        /// <summary>
        /// Nine types are registered: byte, bool, short, int, long, string, double, DateTime and
        /// Guid. Samples of any other type, float for instance, produce no points.
        /// </summary>
        private static readonly Dictionary<Type, ComparerDelegate> ComparerEqual = new Dictionary
            <Type, ComparerDelegate>
                                                                                       {
                                                                                           {typeof (byte), ce_byte},
                                                                                           {typeof (bool), ce_bool},
                                                                                           {typeof (short), ce_short},
                                                                                           {typeof (int), ce_int},
                                                                                           {typeof (long), ce_long},
                                                                                           {typeof (string), ce_string},
                                                                                           {typeof (double), ce_double},
                                                                                           {
                                                                                               typeof (DateTime),
                                                                                               ce_DateTime
                                                                                               },
                                                                                           {typeof (Guid), ce_Guid},
                                                                                       };

        #endregion

        #region ComparerNonEqual

        /// <summary>
        /// NotEqual fires on exit: the previous sample equalled the threshold and the current one
        /// differs. With threshold 1, the pair 1→0 is true, but 0→2 is false because the previous
        /// sample already differed.
        /// </summary>
        private static readonly ComparerDelegate cn_byte =
            (c, p, pv, pv2, se) => ((byte) c != (byte) pv && (byte) pv == (byte) p);

        private static readonly ComparerDelegate cn_bool =
            (c, p, pv, pv2, se) => ((bool) c != (bool) pv && (bool) pv == (bool) p);

        private static readonly ComparerDelegate cn_short =
            (c, p, pv, pv2, se) => ((short) c != (short) pv && (short) pv == (short) p);

        private static readonly ComparerDelegate cn_int =
            (c, p, pv, pv2, se) => ((int) c != (int) pv && (int) pv == (int) p);

        private static readonly ComparerDelegate cn_long =
            (c, p, pv, pv2, se) => ((long) c != (long) pv && (long) pv == (long) p);

        /// <summary>
        /// This is the same exit test for strings, ignoring case: with threshold "On", "ON"→"off"
        /// fires, while "off"→"idle" does not.
        /// </summary>
        private static readonly ComparerDelegate cn_string =
            (c, p, pv, pv2, se) =>
            String.Compare(c as string, pv as string, true) != 0 && String.Compare(pv as string, p as string, true) == 0;

        private static readonly ComparerDelegate cn_double =
            (c, p, pv, pv2, se) => ((double) c != (double) pv && (double) pv == (double) p);

        private static readonly ComparerDelegate cn_DateTime =
            (c, p, pv, pv2, se) => ((DateTime) c != (DateTime) pv && (DateTime) pv == (DateTime) p);

        /// <summary>
        /// This is the exit test again, plus leaving the linked set: a Guid outside the linked
        /// elements that follows one inside them also fires.
        /// </summary>
        private static readonly ComparerDelegate cn_Guid =
            (c, p, pv, pv2, se) => ((Guid) c != (Guid) pv && (Guid) pv == (Guid) p) ||
                              (!se.ContainsKey((Guid) c) && se.ContainsKey((Guid) p));

        /// <summary>
        /// This table registers the same nine types as the Equal table.
        /// </summary>
        private static readonly Dictionary<Type, ComparerDelegate> ComparerNonEqual = new Dictionary
            <Type, ComparerDelegate>
                                                                                          {
                                                                                              {typeof (byte), cn_byte},
                                                                                              {typeof (bool), cn_bool},
                                                                                              {
                                                                                                  typeof (short),
                                                                                                  cn_short
                                                                                                  },
                                                                                              {typeof (int), cn_int},
                                                                                              {typeof (long), cn_long},
                                                                                              {
                                                                                                  typeof (string),
                                                                                                  cn_string
                                                                                                  },
                                                                                              {
                                                                                                  typeof (double),
                                                                                                  cn_double
                                                                                                  },
                                                                                              {
                                                                                                  typeof (DateTime),
                                                                                                  cn_DateTime
                                                                                                  },
                                                                                              {typeof (Guid), cn_Guid},
                                                                                          };

        #endregion

        #region ComparerMoreThan

        /// <summary>
        /// MoreThan fires when the value rises above the threshold from at or below it; !(pv &lt;
        /// p) means p &lt;= pv. With threshold 10, the pairs 10→11 and 8→12 are true, but 11→13 is
        /// false because the previous sample was already above.
        /// </summary>
        private static readonly ComparerDelegate cm_byte =
            (c, p, pv, pv2, se) => ((byte) c > (byte) pv && !((byte) pv < (byte) p));

        /// <summary>
        /// Bool orders false before true. So this fires only when the threshold is false and the
        /// sample goes false→true; with a true threshold it never fires.
        /// </summary>
        private static readonly ComparerDelegate cm_bool =
            (c, p, pv, pv2, se) => ((bool) c && !(bool) pv && !(!(bool) pv && (bool) p));

        private static readonly ComparerDelegate cm_short =
            (c, p, pv, pv2, se) => (short) c > (short) pv && !((short) pv < (short) p);

        private static readonly ComparerDelegate cm_int =
            (c, p, pv, pv2, se) => ((int) c > (int) pv && !((int) pv < (int) p));

        private static readonly ComparerDelegate cm_long =
            (c, p, pv, pv2, se) => ((long) c > (long) pv && !((long) pv < (long) p));

        /// <summary>
        /// pv &gt;= p is the same at-or-below test written directly. A NaN previous sample makes it
        /// false, so a rise from NaN is not reported.
        /// </summary>
        private static readonly ComparerDelegate cm_double =
            (c, p, pv, pv2, se) => ((double) c > (double) pv && (double) pv >= (double) p);

        private static readonly ComparerDelegate cm_DateTime =
            (c, p, pv, pv2, se) => ((DateTime) c > (DateTime) pv && (DateTime) pv >= (DateTime) p);

        /// <summary>
        /// The Guid entry lets Guid samples pass the type check in GetSwitchIndexes. This delegate
        /// then returns false for every pair, so a MoreThan rule on Guids yields no points.
        /// </summary>
        private static readonly ComparerDelegate cm_Guid = (c, p, pv, pv2, se) => false;

        /// <summary>
        /// There is no string entry, so string samples under MoreThan give an empty result.
        /// </summary>
        private static readonly Dictionary<Type, ComparerDelegate> ComparerMoreThan = new Dictionary
            <Type, ComparerDelegate>
                                                                                          {
                                                                                              {typeof (byte), cm_byte},
                                                                                              {typeof (bool), cm_bool},
                                                                                              {
                                                                                                  typeof (short),
                                                                                                  cm_short
                                                                                                  },
                                                                                              {typeof (int), cm_int},
                                                                                              {typeof (long), cm_long},
                                                                                              {
                                                                                                  typeof (double),
                                                                                                  cm_double
                                                                                                  },
                                                                                              {
                                                                                                  typeof (DateTime),
                                                                                                  cm_DateTime
                                                                                                  },
                                                                                              {typeof (Guid), cm_Guid},
                                                                                          };

        #endregion

        #region ComparerLessThan

        /// <summary>
        /// LessThan mirrors MoreThan: it fires when the value drops below the threshold from at or
        /// above it. With threshold 10, the pairs 10→9 and 12→3 are true, but 9→5 is false.
        /// </summary>
        private static readonly ComparerDelegate cl_byte =
            (c, p, pv, pv2, se) => ((byte) c < (byte) pv && !((byte) pv > (byte) p));

        /// <summary>
        /// For bool, this fires only when the threshold is true and the sample goes true→false;
        /// with a false threshold nothing lies below it.
        /// </summary>
        private static readonly ComparerDelegate cl_bool =
            (c, p, pv, pv2, se) => (!(bool) c && (bool) pv && !((bool) pv && !(bool) p));

        private static readonly ComparerDelegate cl_short =
            (c, p, pv, pv2, se) => ((short) c < (short) pv && !((short) pv > (short) p));

        private static readonly ComparerDelegate cl_int =
            (c, p, pv, pv2, se) => ((int) c < (int) pv && !((int) pv > (int) p));

        private static readonly ComparerDelegate cl_long =
            (c, p, pv, pv2, se) => ((long) c < (long) pv && !((long) pv > (long) p));

        /// <summary>
        /// pv &lt;= p is the at-or-above test written directly; as with MoreThan, a NaN previous
        /// sample suppresses the hit.
        /// </summary>
        private static readonly ComparerDelegate cl_double =
            (c, p, pv, pv2, se) => ((double) c < (double) pv && (double) pv <= (double) p);

        private static readonly ComparerDelegate cl_DateTime =
            (c, p, pv, pv2, se) => ((DateTime) c < (DateTime) pv && (DateTime) pv <= (DateTime) p);

        /// <summary>
        /// As with MoreThan, Guid samples pass the type check but never fire.
        /// </summary>
        private static readonly ComparerDelegate cl_Guid = (c, p, pv, pv2, se) => false;

        /// <summary>
        /// This table has the same eight types as the MoreThan table and no string entry.
        /// </summary>
        private static readonly Dictionary<Type, ComparerDelegate> ComparerLessThan = new Dictionary
            <Type, ComparerDelegate>
                                                                                          {
                                                                                              {typeof (byte), cl_byte},
                                                                                              {typeof (bool), cl_bool},
                                                                                              {
                                                                                                  typeof (short),
                                                                                                  cl_short
                                                                                                  },
                                                                                              {typeof (int), cl_int},
                                                                                              {typeof (long), cl_long},
                                                                                              {
                                                                                                  typeof (double),
                                                                                                  cl_double
                                                                                                  },
                                                                                              {
                                                                                                  typeof (DateTime),
                                                                                                  cl_DateTime
                                                                                                  },
                                                                                              {typeof (Guid), cl_Guid},
                                                                                          };

        #endregion

        #region ComparerRange

        // Диапазон между
        /// <summary>
        /// Функции для сравнения значений параметров. Т.к. перегрузка операторов не работает ни с делегатом
        /// ни с object, то расписываем для всех типов.
        /// </summary>
        /// <param name="c">Текущее значение</param>
        /// <param name="p">Предыдущее значение</param>
        /// <param name="pv">1-е значение диапазона</param>
        /// <param name="pv2">2-е значение диапазона</param>
        /// <returns></returns>
        private static readonly ComparerDelegate cr_byte = (c, p, pv, pv2, se) => false;

        private static readonly ComparerDelegate cr_int = (c, p, pv, pv2, se) => false;

        private static readonly ComparerDelegate cr_double = (c, p, pv, pv2, se) => false;

        private static readonly ComparerDelegate cr_DateTime = (c, p, pv, pv2, se) => false;

        private static readonly ComparerDelegate cr_guid = (c, p, pv, pv2, se) => false;

        /// <summary>
        /// Only byte, int, double, DateTime and Guid are registered. For short, long, bool or
        /// string samples, GetSwitchIndexes returns before any comparison, and each registered
        /// entry returns false for every pair.
        /// </summary>
        private static readonly Dictionary<Type, ComparerDelegate> ComparerRange = new Dictionary
            <Type, ComparerDelegate>
                                                                                       {
                                                                                           {typeof (byte), cr_byte},
                                                                                           {typeof (int), cr_int},
                                                                                           {typeof (double), cr_double},
                                                                                           {typeof (DateTime), cr_DateTime},
                                                                                           {typeof (Guid), cr_guid},
                                                                                       };

        #endregion

        /// <summary>
        /// Keyed by RuleType, which GetSwitchIndexes gets by casting the integer Condition; the
        /// chosen table is then indexed by the sample's runtime type.
        /// </summary>
        internal static readonly Dictionary<RuleType, Dictionary<Type, ComparerDelegate>> Comparers = new Dictionary
            <RuleType, Dictionary<Type, ComparerDelegate>>
                                                                                                      {
                                                                                                          {
                                                                                                              RuleType
                                                                                                              .Equal,
                                                                                                              ComparerEqual
                                                                                                              },
                                                                                                          {
                                                                                                              RuleType
                                                                                                              .
                                                                                                              NotEqual,
                                                                                                              ComparerNonEqual
                                                                                                              },
                                                                                                          {
                                                                                                              RuleType
                                                                                                              .
                                                                                                              LessThan,
                                                                                                              ComparerLessThan
                                                                                                              },
                                                                                                          {
                                                                                                              RuleType
                                                                                                              .MoreThan,
                                                                                                              ComparerMoreThan
                                                                                                              },
                                                                                                          {
                                                                                                              RuleType
                                                                                                              .Range,
                                                                                                              ComparerRange
                                                                                                              },
                                                                                                      };

        /// <summary>
        /// The arguments are the current sample, the previous sample, Value1 and Value2 already
        /// converted to the sample type (Value2 is null except under Range), and the rule's linked
        /// elements. Only the Guid comparers read the linked map.
        /// </summary>
        internal delegate bool ComparerDelegate(object current, object prev, object paramValue,
            object paramValue2, Dictionary<Guid, ElementItem> linkedObjects);
    }
}
