namespace GarreNo
{
    /// <summary>
    /// The name under which callers reach <see cref="LANDETROLog"/>: one logger, its static members inherited.
    /// </summary>
    public class GFILog : LANDETROLog
    {
    }
}
