/*
 * Describes one trip of a device: its start and end times and positions, taken by index from
 * shared data arrays, plus its stages and a totals dictionary. GetAllItems flattens the stages
 * into a single list of items, each tagged with its stage name and this trip's Index.
 * RTrips.BuildContainer uses that list.
 */
namespace AutoGRAPHService
{
using AGShell = AutoGRAPHShell;
using AG = AGInterfaces;
using sx = System.Double;
using System;
using System.Collections.Generic;
using System.Linq;

public class RTrip
{
    private int m_Index;
    private DateTime m_StartDT;
    private DateTime m_EndDT;
    private RPoint m_PointStart;
    private RPoint m_PointEnd;
    private RTripStage[] m_Stages;
    private Dictionary<string, object> m_Total;

    public RTrip()
    {
    }

    /// <summary>
    /// startPos and endPos index into data.udt and data.crds, and each lookup is checked against
    /// the array's length. A missing udt array leaves SD and ED at default(DateTime), and a missing
    /// crds array leaves both points null. An index at or past the end has the same effect for that
    /// one value.
    /// </summary>
    internal RTrip(AG.DataArrays data, AG.SharedTripInfo t)
    {
        if (data.udt != null)
        {
            if (t.startPos < data.udt.Length)
            {
                this.SD = data.udt[t.startPos];
            }

            if (t.endPos < data.udt.Length)
            {
                this.ED = data.udt[t.endPos];
            }
        }

        if (data.crds != null)
        {
            this.PointStart = t.startPos < data.crds.Length ? new RPoint(data.crds[t.startPos]) : null;
            this.PointEnd = t.endPos < data.crds.Length ? new RPoint(data.crds[t.endPos]) : null;
        }
    }

    public int Index {

        get
        {
            return this.m_Index;
        }

        set
        {
            this.m_Index = value;
        }
    }

    public DateTime SD {

        get
        {
            return this.m_StartDT;
        }

        set
        {
            this.m_StartDT = value;
        }
    }

    public DateTime ED {

        get
        {
            return this.m_EndDT;
        }

        set
        {
            this.m_EndDT = value;
        }
    }

    public RPoint PointStart {

        get
        {
            return this.m_PointStart;
        }

        set
        {
            this.m_PointStart = value;
        }
    }

    public RPoint PointEnd {

        get
        {
            return this.m_PointEnd;
        }

        set
        {
            this.m_PointEnd = value;
        }
    }

    public RTripStage[] Stages {

        get
        {
            return this.m_Stages;
        }

        set
        {
            this.m_Stages = value;
        }
    }

    public Dictionary<string, object> Total {

        get
        {
            return this.m_Total;
        }

        set
        {
            this.m_Total = value;
        }
    }

    /// <summary>
    /// Items come out stage by stage in Stages order, then in each stage's item order. Stages and
    /// every stage's Items must be set, because they are read without null checks.
    /// </summary>
    internal RTripItem[] GetAllItems()
    {
        return this.Stages.SelectMany(
            s =>
                s.Items.Select(si =>
                    new RTripItem
                    {
                        Stage = s.Name,
                        DT = si.DT,
                        Values = si.Values,
                        Status = si.Status,
                        StatusID = si.StatusID,
                        Duration = si.Duration,
                        TripIndex = this.Index,
                        Caption = si.Caption
                    }))
        .ToArray();
    }
}
}
