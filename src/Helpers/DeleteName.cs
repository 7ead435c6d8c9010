using UnityEngine;

namespace Helpers
{
    public class DeleteName : MonoBehaviour
    {

        public void Delete()
        {
            GameObject[] noteNames;
            // FindGameObjectsWithTag returns only active objects; Set also finds hidden labels.
            noteNames = GameObject.FindGameObjectsWithTag("NoteName");
            foreach (GameObject go in noteNames)
            {
                go.active = false;
            }
        }

        /// <summary>
        /// Shows or hides every object tagged "NoteName", hidden ones included.
        /// </summary>
        public void Set(bool on)
        {
            GameObject[] noteNames;
            noteNames = System.Array.FindAll(FindObjectsOfType<GameObject>(true), go => go.tag == "NoteName");
            foreach (GameObject go in noteNames)
            {
                go.active = on;
            }
        }
    }
}
