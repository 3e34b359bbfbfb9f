/// <summary>
/// Contract to play, stop, or switch through ChangeMusicBG, each taking a KindMusic value.
/// </summary>
public interface IMusicController
{
    void PlayMusic(KindMusic kindMusic);

    void StopMusic(KindMusic kindMusic);

    void ChangeMusicBG(KindMusic kindChange);
}
