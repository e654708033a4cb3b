/*
 * Writes each undo count raised by GameController.onUndo into this object's UILabel.
 */
using UnityEngine;

public class UIUndoLabel : MonoBehaviour
{
    void OnEnable()
    {
        // Subscribes only while enabled, and unsubscribes in OnDisable.
        GameController.onUndo += OnUndo;
    }

    void OnDisable()
    {
        GameController.onUndo -= OnUndo;
    }

    void OnUndo(int UndoC)
    {
        gameObject.GetComponent<UILabel>().text = UndoC.ToString();
    }
}
