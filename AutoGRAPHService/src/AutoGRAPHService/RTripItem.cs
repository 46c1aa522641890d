/*
 * Holds one row of trip data: the trip and stage it belongs to, a time, a duration, a caption, a
 * status as both a number and a Guid, and the row's values. It is a plain container whose
 * properties have no checks.
 */
namespace AutoGRAPHService
{
using System;

public class RTripItem
{
    private int m_TripIndex;
    private string m_Stage;
    private DateTime m_DateTime;
    private TimeSpan m_Span;
    private string m_Caption;
    private int m_Status;
    private Guid m_StatusID;
    private object[] m_Values;

    public RTripItem()
    {
    }

    /// <summary>
    /// Filled from the owning RTrip's Index by GetAllItems, so rows from many trips can be told
    /// apart once they are merged.
    /// </summary>
    public int TripIndex {

        get
        {
            return this.m_TripIndex;
        }

        set
        {
            this.m_TripIndex = value;
        }
    }

    /// <summary>
    /// Set from the stage's Name, so it is a label rather than a position.
    /// </summary>
    public string Stage {

        get
        {
            return this.m_Stage;
        }

        set
        {
            this.m_Stage = value;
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

    public TimeSpan Duration {

        get
        {
            return this.m_Span;
        }

        set
        {
            this.m_Span = value;
        }
    }

    public string Caption {

        get
        {
            return this.m_Caption;
        }

        set
        {
            this.m_Caption = value;
        }
    }

    public int Status {

        get
        {
            return this.m_Status;
        }

        set
        {
            this.m_Status = value;
        }
    }

    public Guid StatusID {

        get
        {
            return this.m_StatusID;
        }

        set
        {
            this.m_StatusID = value;
        }
    }

    public object[] Values {

        get
        {
            return this.m_Values;
        }

        set
        {
            this.m_Values = value;
        }
    }
}
}
