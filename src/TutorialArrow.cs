/*
 * Aims this object at each target in order, moving on when the current target is destroyed or
 * unassigned, and deactivates itself after the last one.
 */
using UnityEngine;

public class TutorialArrow : MonoBehaviour
{
    public Transform[] ObjectsToPointAt;
    int CurObj;

    // Update is called once per frame
    void Update()
    {
        if (!ObjectsToPointAt[CurObj])
        {
            CurObj++;

            if (CurObj >= ObjectsToPointAt.Length)
            {
                gameObject.SetActive(false);
            }

        }
        else
        {
            transform.LookAt(ObjectsToPointAt[CurObj]);
        }
    }
}
