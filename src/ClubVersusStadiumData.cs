/// <summary>
/// Plain data holder for one club versus stadium: uID, name, resource, point.
/// </summary>
public class ClubVersusStadiumData
{
    public int uID;
    public int name;
    public string resource;
    public int point;
}
