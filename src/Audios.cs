/// <summary>
/// The AudioSource indexes on StoneCommon that AudioMgr plays: the hover sound and the click sound.
/// </summary>
public class Audios
{
    public const int Sound_Button = 0;
    public const int Sound_Button1 = 1;
}
