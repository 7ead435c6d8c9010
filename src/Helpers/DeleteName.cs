using UnityEngine;

namespace Helpers
{
    public class DeleteName : MonoBehaviour
    {

        public void Delete()
        {
            GameObject[] massiveObj;
            // FindGameObjectsWithTag returns only active objects; Set also finds hidden labels.
            massiveObj = GameObject.FindGameObjectsWithTag("NoteName");
            foreach (GameObject go in massiveObj)
            {
                go.active = false;
            }
        }

        /// <summary>
        /// Shows or hides every object tagged "NoteName", hidden ones included.
        /// </summary>
        public void Set(bool on)
        {
            GameObject[] massiveObj;
            massiveObj = System.Array.FindAll(FindObjectsOfType<GameObject>(true), go => go.tag == "NoteName");
            foreach (GameObject go in massiveObj)
            {
                go.active = on;
            }
        }
    }
}
