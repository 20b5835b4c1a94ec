/*
 * Shows a page indicator for a looping scroll. The first dot to wake creates the shared static
 * list, hooks MoveLeft and MoveRight to its scroll events and starts highlighted. Later dots start
 * small with their inner dot hidden. Each move un-highlights the dot at currentPosition, steps one
 * place with wraparound, and highlights the new dot.
 */
using System.Collections.Generic;
using UnityEngine;

public class NavigationDots : MonoBehaviour {

    private Vector2 startSize;
    private float startWidth;

    private RectTransform rectTransform;

    [SerializeField]
    private GameObject innerDot;

    public static List<NavigationDots> Dots;
    static int currentPosition;

    [SerializeField]
    ScrollLoop scrollLoop;

    // Use this for initialization
    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        startSize = rectTransform.sizeDelta;
        startWidth = startSize.x;

        if(Dots == null)
        {
            Dots = new List<NavigationDots>();
            scrollLoop.ScrollLeft += MoveLeft;
            scrollLoop.ScrollRight += MoveRight;
            ChangeSize(true);
        }
        else
        {
            innerDot.SetActive(false);
            ChangeSize(false);
        }
        Dots.Add(this);
    }

    // The last dot to go clears the shared list and the scrolling, so the dots of a scene loaded
    // later start afresh.
    void OnDestroy()
    {
        Dots.Remove(this);
        if(Dots.Count == 0)
        {
            scrollLoop.ScrollLeft -= MoveLeft;
            scrollLoop.ScrollRight -= MoveRight;
            Dots = null;
            currentPosition = 0;
        }
    }

    public static void MoveLeft()
    {
        Dots[currentPosition].innerDot.SetActive(false);
        Dots[currentPosition].ChangeSize(false);
        // C# % keeps the sign, so from 0 with 4 dots this gives -1, and adding the count wraps it
        // to 3.
        currentPosition = (currentPosition - 1) % Dots.Count;
        if(currentPosition < 0)
        {
            currentPosition += Dots.Count;
        }
        Dots[currentPosition].innerDot.SetActive(true);
        Dots[currentPosition].ChangeSize(true);
    }

    public static void MoveRight()
    {
        Dots[currentPosition].innerDot.SetActive(false);
        Dots[currentPosition].ChangeSize(false);
        currentPosition = (currentPosition + 1) % Dots.Count;
        Dots[currentPosition].innerDot.SetActive(true);
        Dots[currentPosition].ChangeSize(true);
    }

    void ChangeSize(bool active)
    {
        // Only the height changes, 60 for the highlighted dot and 50 otherwise; the width stays as
        // authored.
        startSize.y = active ? 60 : 50;
        rectTransform.sizeDelta = startSize;
    }
}
