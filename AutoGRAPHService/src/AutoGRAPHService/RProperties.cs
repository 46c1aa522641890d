/*
 * Carries an identifier, a name and a named set of property values for one object. The
 * three-argument constructor stores the given dictionary itself, so later changes the caller makes
 * to it show through Properties. The empty constructor leaves all three unset.
 */
namespace AutoGRAPHService
{
using System;
using System.Collections.Generic;

public class RProperties
{
    private Guid m_ID;
    private string m_Name;
    private Dictionary<string, object> m_Properties;

    public RProperties()
    {
    }

    public RProperties(Guid _id, string _name, Dictionary<string, object> props)
    {
        this.ID = _id;
        this.Name = _name;
        this.Properties = props;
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

    public Dictionary<string, object> Properties {

        get
        {
            return this.m_Properties;
        }

        set
        {
            this.m_Properties = value;
        }
    }
}
}
