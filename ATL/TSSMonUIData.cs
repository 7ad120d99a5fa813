/// <summary>
/// Holds one UI update as public mutable fields; a new instance has zero numbers and null strings.
/// </summary>
public class TSSMonUIData
{
    public int nScanSession;
    public string wstrIP;
    public int nIDInfo;
    public int nInfoCount;
    public string wstrText;
    public byte nColor;
    public byte nLevel;
    public int nIdentation;
    public int nStyle;
    public int nProgress;
    public int nProgressOverall;
    public int nProgressIndex;
    public string wstrThreadID;
    public int nEstimatedTime;
}
