/*
 * Builds a snapshot of one device's latest state from its final fields, its parameter values and
 * its switch statuses. The internal constructor copies identity, time, speed, course, position and
 * address, and derives a movement state. It then fills Final with parameter values keyed by names
 * stripped of value-type suffixes. Switch statuses are added after that, and only under names that
 * are not already taken. The public properties are plain getters and setters, so the object can
 * also be filled field by field.
 */
namespace AutoGRAPHService
{
using System;
using System.Collections.Generic;
using AppLicensing;
using AG = AGInterfaces;

public class ROnlineInfo
{
    private Guid m_ID;
    private string m_Name;
    private RPoint m_Point;
    private DateTime m_DateTime;
    private ROnlineState m_State;
    private object m_Speed;
    private double m_Course;
    /// <summary>
    /// Suffixes that mark a value type on a parameter key: the same resource string followed by the
    /// name of each AddValueType member. GetParamName tries them in this order.
    /// </summary>
    private static readonly string[] jPostfix = {
                                                     ResourceData.ej(3696) + AG.AddValueType.Total,
                                                     ResourceData.ej(3696) + AG.AddValueType.Trip,
                                                     ResourceData.ej(3696) + AG.AddValueType.Period,
                                                     ResourceData.ej(3696) + AG.AddValueType.Inherited
                                                };
    private string m_Address;
    private Dictionary<string, object> m_Final;

    public ROnlineInfo()
    {
    }

    /// <summary>
    /// The latest values of the parameters that tell these, or NULLSPECIAL when the device's
    /// data can't be read; outerID is 1 for a device of an external provider.
    /// </summary>
    public object Driver { get; set; }
    public object Crew { get; set; }
    public object Flag { get; set; }
    public object DI { get; set; }
    public object Charging { get; set; }
    public object Latitude { get; set; }
    public object Longitude { get; set; }
    public object Geofences { get; set; }
    public object Temperature { get; set; }
    public int outerID { get; set; }

    internal ROnlineInfo(RDeviceItem dev, AG.FinalFields ff, SortedDictionary<string, object> vals, SortedDictionary<string, AG.DevSwitchPrmStatusInfo> sws, string address)
    {
        this.ID = dev.ID;
        this.Name = dev.Name;
        this.DT = ff.LastUDT;
        // Flight outranks Move, and Park is the fallback when neither time flag is set.
        this.State = ff.FlightTimeGreater ? ROnlineState.Flight : ff.MoveTimeGreater ? ROnlineState.Move : ROnlineState.Park;
        this.Speed = ff.Speed;
        this.Course = ff.Course;
        this.LastPosition = new RPoint(ff.Coords);
        this.Address = address;
        this.Final = new Dictionary<string, object>();
        // vals is a SortedDictionary, so when two keys reduce to the same name, the one that sorts
        // first is kept and the later ones are skipped.
        foreach (var pair in vals)
        {
            var key = this.GetParamName(pair.Key);
            if (!Final.ContainsKey(key))
            {
                var value = pair.Value;
                // A Quadro value, whether direct or inside a SwitchPrm, is reduced to its q1 Guid.
                // Any other SwitchPrm is replaced by its inner value.
                if (value is AG.Quadro<Guid>)
                {
                    value = ((AG.Quadro<Guid>)value).q1;
                }
                else if (value is AG.SwitchPrm)
                {
                    var swp = (AG.SwitchPrm)value;
                    if (swp.value is AG.Quadro<Guid>)
                    {
                        value = ((AG.Quadro<Guid>)swp.value).q1;
                    }
                    else
                    {
                        value = swp.value;
                    }
                }

                // NaN and infinities become 0, stored as a boxed int rather than a double, so
                // those entries in Final have a different type.
                if (value is double)
                {
                    var d = (double)value;
                    if (Double.IsNaN(d))
                    {
                        value = 0;
                    }

                    if (Double.IsInfinity(d))
                    {
                        value = 0;
                    }
                }

                Final.Add(key, value);
            }
        }

        // Switch entries are added after vals, so a parameter value wins over a switch status of
        // the same name. Only the status ID is stored.
        foreach (var pair in sws)
        {
            var swKey = this.GetParamName(pair.Key);
            if (!Final.ContainsKey(swKey))
            {
                Final.Add(swKey, pair.Value.ID);
            }
        }
    }

    public Guid ID {

        get
        {
            return this.m_ID;
        }

        set
        {
            this.m_ID = value;
        }
    }

    public string Name {

        get
        {
            return this.m_Name;
        }

        set
        {
            this.m_Name = value;
        }
    }

    public RPoint LastPosition {

        get
        {
            return this.m_Point;
        }

        set
        {
            this.m_Point = value;
        }
    }

    public DateTime DT {

        get
        {
            return this.m_DateTime;
        }

        set
        {
            this.m_DateTime = value;
        }
    }

    public ROnlineState State {

        get
        {
            return this.m_State;
        }

        set
        {
            this.m_State = value;
        }
    }

    public object Speed
    {
        get
        {
            return this.m_Speed;
        }

        set
        {
            this.m_Speed = value;
        }
    }

    public double Course
    {
        get
        {
            return this.m_Course;
        }

        set
        {
            this.m_Course = value;
        }
    }

    public string Address
    {
        get
        {
            return this.m_Address;
        }

        set
        {
            this.m_Address = value;
        }
    }

    public Dictionary<string, object> Final {

        get
        {
            return this.m_Final;
        }

        set
        {
            this.m_Final = value;
        }
    }

    /// <summary>
    /// Returns n with the first matching suffix removed, or n unchanged when none matches. Only one
    /// suffix is stripped, even if what remains ends with another.
    /// </summary>
    private string GetParamName(string n)
    {
        foreach (var postfix in jPostfix)
        {
            if (n.EndsWith(postfix))
            {
                return n.Substring(0, n.Length - postfix.Length);
            }
        }

        return n;
    }
}
}
