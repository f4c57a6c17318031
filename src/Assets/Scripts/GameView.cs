/*
 * Forwards game id and year strings into the GameModel component that Awake takes from the same
 * GameObject.
 */
using UnityEngine;

public class GameView : MonoBehaviour
{
    private GameModel model;
    void Awake()
    {
        model = GetComponent<GameModel>();
    }
    public void SetGameuid(string v1)
    {
        model.Gameuid = v1;
    }
    public void SetIYear(string v1)
    {
        model.IYear=v1;
    }

    void Start()
    {
      
    }
    void Update()
    {
        
    }
}
