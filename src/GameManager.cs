/// <summary>
/// Holds what must outlive scene loads: store is 1 while the player goes from a stage to the tank
/// store and back.
/// </summary>
public class GameManager
{
    static GameManager instance;

    public int store;

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }
}
