/*
 * Turns an array of track points into four parallel arrays holding time, speed, latitude and
 * longitude.
 */
namespace AutoGRAPHService
{
using System;
using AG = AGInterfaces;

public class RTrackInfo
{
    private int m_Idx;
    private DateTime[] m_datetimes;
    private double[] m_Speeds;
    private double[] m_Lats;
    private double[] m_Lngs;

    public RTrackInfo()
    {
    }

    /// <summary>
    /// All four arrays get the input's length, and entry c of each comes from tps[c], so they stay
    /// aligned by index. An empty input gives empty arrays. Index is not set here and stays 0.
    /// </summary>
    internal RTrackInfo(AG.TrackPoint[] tps)
    {
        this.DT = new DateTime[tps.Length];
        this.Speed = new double[tps.Length];
        this.Lat = new double[tps.Length];
        this.Lng = new double[tps.Length];
        for (var c = 0; c < tps.Length; c++)
        {
            this.Speed[c] = tps[c].speed;
            this.DT[c] = tps[c].udt;
            this.Lat[c] = tps[c].coordinates.latitude;
            this.Lng[c] = tps[c].coordinates.longitude;
        }
    }

    public int Index {

        get
        {
            return this.m_Idx;
        }

        set
        {
            this.m_Idx = value;
        }
    }

    /// <summary>
    /// Replacing only one of the four arrays can break the alignment by index that the constructor
    /// sets up.
    /// </summary>
    public DateTime[] DT {

        get
        {
            return this.m_datetimes;
        }

        set
        {
            this.m_datetimes = value;
        }
    }

    public double[] Speed
    {
        get
        {
            return this.m_Speeds;
        }

        set
        {
            this.m_Speeds = value;
        }
    }

    public double[] Lat
    {
        get
        {
            return this.m_Lats;
        }

        set
        {
            this.m_Lats = value;
        }
    }

    public double[] Lng
    {
        get
        {
            return this.m_Lngs;
        }

        set
        {
            this.m_Lngs = value;
        }
    }
}
}
