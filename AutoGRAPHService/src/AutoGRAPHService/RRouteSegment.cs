/*
 * Holds one piece of a route: the points that trace it and a distance value, both set through
 * properties with no checks.
 */
namespace AutoGRAPHService
{
public class RRouteSegment
{
    private RPoint[] m_Points;
    private double m_Distance;

    public RRouteSegment()
    {
    }

    public RPoint[] Points
    {
        get
        {
            return this.m_Points;
        }

        set
        {
            this.m_Points = value;
        }
    }

    public double Distance
    {
        get
        {
            return this.m_Distance;
        }

        set
        {
            this.m_Distance = value;
        }
    }
}
}
