using UnityEngine;

namespace Helpers
{
    public class DeleteName : MonoBehaviour
    {

        public DeleteName()
        {        }

        public void Delete()
        {
            GameObject[] massiveObj;
            // FindGameObjectsWithTag returns only active objects, so once hidden, labels are not
            // found again by a later Set(true).
            massiveObj = GameObject.FindGameObjectsWithTag("NoteName");
            foreach (GameObject go in massiveObj)
            {
                go.active = false;
            }
        }

        /// <summary>
        /// Shows or hides every object tagged "NoteName" that is currently active.
        /// </summary>
        public void Set(bool on)
        {
            GameObject[] massiveObj;
            massiveObj = GameObject.FindGameObjectsWithTag("NoteName");
            foreach (GameObject go in massiveObj)
            {
                go.active = on;
            }
        }
    }
}
