/// <summary>
/// Plain data holder for a name, an ID and a description.
/// </summary>
public class CChooseCreateRoleInfo 
{
    public string Name;
    public string ID;
    public string Des;
}
