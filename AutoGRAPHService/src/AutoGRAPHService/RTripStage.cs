namespace AutoGRAPHService
{
using System;
using System.Collections.Generic;
using System.Linq;
using AG = AGInterfaces;

/// <summary>
/// One kind of stage of a trip (Moving, Stopped, Parking): an item for each of its stretches,
/// with the tabular parameters as columns.
/// </summary>
public class RTripStage
{
    private string m_Name;
    private string m_Alias;
    private string[] m_Params;
    private RTripStageItem[] m_Items;
    private RParameterStatus[] m_Statuses;

    public RTripStage()
    {
    }

    /// <summary>
    /// An item's status is the geofence status of its first record (-1: in none), its caption
    /// the names of those geofences, else the stage's alias.
    /// </summary>
    internal RTripStage(AG.DataArrays data, Dictionary<string, AG.DevPrmInfo> tripParams, Dictionary<string, AG.DevPrmInfo> tabularParams,
        Dictionary<int, AG.GroupOrElementInfo[]> geofences, AG.RangeStage rs)
    {
        this.Name = rs.name;
        this.Alias = rs.alias;
        this.Params = tabularParams.Keys.ToArray();
        this.Items = rs.runs.Select(run =>
        {
            var status = data.gfStatus[run.startPos];
            AG.GroupOrElementInfo[] gfs;
            if (!geofences.TryGetValue(status, out gfs)) gfs = new AG.GroupOrElementInfo[0];
            object value;
            return new RTripStageItem
            {
                DT = data.udt[run.startPos],
                Duration = data.udt[run.endPos] - data.udt[run.startPos],
                Status = status,
                StatusID = gfs.Select(g => g.GUID).FirstOrDefault(),
                Caption = gfs.Any() ? string.Join(", ", gfs.Select(g => g.Name)) : rs.alias,
                Values = this.Params.Select(p => run.values.TryGetValue(p, out value) ? value : null).ToArray(),
            };
        }).ToArray();
        this.Statuses = this.Items.Where(i => i.Status >= 0).GroupBy(i => i.Status)
            .Select(g => new RParameterStatus(g.Key, g.First().Caption) { ReferenceID = g.First().StatusID }).ToArray();
    }

    public string Name { get { return this.m_Name; } set { this.m_Name = value; } }
    public string Alias { get { return this.m_Alias; } set { this.m_Alias = value; } }
    public string[] Params { get { return this.m_Params; } set { this.m_Params = value; } }
    public RTripStageItem[] Items { get { return this.m_Items; } set { this.m_Items = value; } }
    public RParameterStatus[] Statuses { get { return this.m_Statuses; } set { this.m_Statuses = value; } }
}

/// <summary>
/// One stretch of a stage: its start, length, caption, status and the values of the stage's
/// parameters; Index is its number among the items of a stage answer.
/// </summary>
public class RTripStageItem
{
    private int m_Index;
    private DateTime m_DateTime;
    private TimeSpan m_Span;
    private string m_Caption;
    private int m_Status;
    private Guid m_StatusID;
    private object[] m_Values;

    public RTripStageItem()
    {
    }

    public int Index { get { return this.m_Index; } set { this.m_Index = value; } }
    public DateTime DT { get { return this.m_DateTime; } set { this.m_DateTime = value; } }
    public TimeSpan Duration { get { return this.m_Span; } set { this.m_Span = value; } }
    public string Caption { get { return this.m_Caption; } set { this.m_Caption = value; } }
    public int Status { get { return this.m_Status; } set { this.m_Status = value; } }
    public Guid StatusID { get { return this.m_StatusID; } set { this.m_StatusID = value; } }
    public object[] Values { get { return this.m_Values; } set { this.m_Values = value; } }
}
}
