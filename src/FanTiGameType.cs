/// <summary>
/// Game variant chosen in the FaceLogin scene. Only Selsaren_Liubei adds the "versionIdentify"
/// login parameter; Selsaren is the plain game and the default.
/// </summary>
public enum FanTiGameType
{
	Selsaren,
	Selsaren_Liubei
}
