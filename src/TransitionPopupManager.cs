/*
 * Decides on start whether to show the transition popup. If the save system reports a finished
 * game and the TransitionFinished flag is not 1, it hides the listed objects and shows the first
 * transition canvas and the music object. EnableObjects reverses all of this and also hides the
 * main transition canvas.
 */
using UnityEngine;

public class TransitionPopupManager : MonoBehaviour
{
    [SerializeField] private GameObject[] objectsToDisable;
    [SerializeField] private GameObject firstTransitionCanvas;
    [SerializeField] private GameObject mainTransitionCanvas;
    [SerializeField] private GameObject musicPlayerThingy;

    private void Start()
    {
        GetData();
    }

    public void GetData()
    {
        Debug.Log(TransitionSaveSystem.instance.GetGame());
        // bool.Parse throws a FormatException unless the reply is true or false (case is ignored).
        // TransitionSaveSystem.SaveFinishedGame sets the flag to 1 on success, which suppresses
        // this popup from then on.
        if(bool.Parse(TransitionSaveSystem.instance.GetGame()) && PlayerPrefs.GetInt("TransitionFinished") != 1)
        {
            Debug.Log("JUEGO TERMINADO");
            DisableObjects();
            firstTransitionCanvas.SetActive(true);
            musicPlayerThingy.SetActive(true);
        }
        else
        {
            Debug.Log("JUEGO NO TERMINADO");
        }
    } 

    public void DisableObjects()
    {
        for (int i = 0; i < objectsToDisable.Length; i++)
        {
            objectsToDisable[i].SetActive(false);
        }
    }

    public void ClosePopUp()
    {
        EnableObjects();
    }

    public void EnableObjects()
    {
        for (int i = 0; i < objectsToDisable.Length; i++)
        {
            objectsToDisable[i].SetActive(true);

        }
        firstTransitionCanvas.SetActive(false);
        mainTransitionCanvas.SetActive(false);
        musicPlayerThingy.SetActive(false);
    }
}
