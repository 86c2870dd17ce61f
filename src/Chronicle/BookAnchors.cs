/*
 * Singleton component that hands out inspector-assigned card anchor objects by slot number.
 */
using UnityEngine;
namespace Chronicle
{
    public class BookAnchors : SingletonComponent<BookAnchors>
    {
        public UnityEngine.GameObject[] cardAnchors;
        public BookAnchors()
        {

        }
        public UnityEngine.GameObject GetBookCardAnchor(int index)
        {
              // Slot numbers start at 1: index 1 returns cardAnchors[0].
              return cardAnchors[index - 1];
        }
    }
}
