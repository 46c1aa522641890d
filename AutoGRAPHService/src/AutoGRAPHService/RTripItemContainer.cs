/*
 * Collects all trip rows of one device under its ID and name, together with a list of parameter
 * names. RTrips.BuildContainer fills it, and the properties are plain and unchecked.
 */
namespace AutoGRAPHService
{
using System;

public class RTripItemContainer
{
    private Guid m_ID;
    private string m_Name;
    private string[] m_Params;
    private RTripItem[] m_Items;

    public RTripItemContainer()
    {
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

    /// <summary>
    /// Taken from the first stage of the first trip that has any params, not merged across trips.
    /// </summary>
    public string[] Params {

        get
        {
            return this.m_Params;
        }

        set
        {
            this.m_Params = value;
        }
    }

    public RTripItem[] Items {

        get
        {
            return this.m_Items;
        }

        set
        {
            this.m_Items = value;
        }
    }
}
}
