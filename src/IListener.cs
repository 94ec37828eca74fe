/// <summary>
/// Game-state callbacks for play, success, pause, resume and game over.
/// </summary>
public interface IListener
{
    void IPlay();

    void ISuccess();

    void IPause();

    void IUnPause();

    void IGameOver();
}
