/*
 * Finds the book's anchor objects and a UI anchor by scene path when the component starts, then
 * calls LookAtBook.
 */
using UnityEngine;

public class BookLookAt : MonoBehaviour
{
    public GameObject leftAnchor;
    public GameObject rightAnchor;
    public GameObject book;
    public GameObject uiAnchor;
    private float aspect1 = 16.0f / 9.0f;

    public BookLookAt()
    {


    }

    void Start()
    {
        // A path like "Book02/LeftTop" matches a child named LeftTop under an object named Book02;
        // Find returns null when none is active.
        leftAnchor = GameObject.Find("Book02/LeftTop");
        rightAnchor = GameObject.Find("Book02/Right");
        book = GameObject.Find("Book02");
        uiAnchor = GameObject.Find("uiAnchor");
        LookAtBook();
    }

    void Test()
    {
    }
    public void LookAtBook()
    {
    }
}
