/*
 * Comparison kinds a monitoring rule can test; Range uses two bounds.
 */
using System;

namespace AutoGRAPHMonitor
{
    public enum RuleType { LessThan, Equal, NotEqual, MoreThan, Range }
}
