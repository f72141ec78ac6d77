/*
 * An empty MonoBehaviour: Start and Update have no bodies, so attaching it does nothing.
 */
using UnityEngine;

    public class Settings : MonoBehaviour
    {
        void Start ()
        {
            
        }
        void Update ()
        {
            
        }
    }
