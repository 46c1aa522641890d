/*
 * Gathers the trips of one device with its ID and name, plus a totals dictionary built from the
 * final parameter groups in the device's data arrays. BuildContainer merges the rows of all trips
 * into one RTripItemContainer.
 */
namespace AutoGRAPHService
{
using AGShell = AutoGRAPHShell;
using AG = AGInterfaces;
using sx = System.Double;
using System;
using System.Collections.Generic;
using System.Linq;
using AppLicensing;

public class RTrips
{
    private Guid m_ID;
    private string m_Name;
    private RTrip[] m_Trips;
    private Dictionary<string, object> m_Total;

    public RTrips()
    {
    }

    internal RTrips(Guid id, string name, AG.DataArrays arr, IEnumerable<RTrip> trips)
    {
        this.ID = id;
        this.Name = name;
        this.Trips = trips.ToArray();

        // Totals are built only when both finalPrmsGroupInfoArray and final are present; otherwise
        // Total is empty, not null. Groups without devPrmInfoArray are skipped. For a repeated
        // name the last entry wins: with Speed 10 in one group and Speed 20 in a later group, 20
        // is kept.
        if (arr.finalPrmsGroupInfoArray != null && arr.final != null)
        {
            this.Total =
            TextUtilities.ToAnswers(
            arr.finalPrmsGroupInfoArray
               .Where(g =>
                    g.devPrmInfoArray != null)
               .SelectMany(g =>
                    g.devPrmInfoArray)
               .GroupBy(nd =>
                    nd.name)
               .ToDictionary(kd =>
                kd.Key,
                kd =>
                kd.Last().value));
        }
        else
        {
            this.Total = new Dictionary<string, object>();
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

    public RTrip[] Trips {

        get
        {
            return this.m_Trips;
        }

        set
        {
            this.m_Trips = value;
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

    internal RTripItemContainer BuildContainer()
    {
        if (this.Trips == null || (this.Trips.Length == 0))
        {
            return null;
        }

        // Null or empty Trips give null. Each trip's rows are sorted by DT, then the trips are
        // concatenated in array order, so rows are in time order only within a trip. The first
        // trip needs a stage with params, or First throws.
        return new RTripItemContainer
        {
            ID = this.ID,
            Name = this.Name,
            Items =
    this.Trips.SelectMany(
    t =>
        t.GetAllItems()
            .OrderBy(ti =>
                ti.DT))
        .ToArray(),
            Params = this.Trips.First().Stages.First(s => s.Params.Any()).Params
        };
    }
}
}
