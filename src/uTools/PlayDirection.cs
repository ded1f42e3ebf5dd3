using UnityEngine;

namespace uTools
{
    /// <summary>
    /// Direction as a sign: Reverse is -1, Forward is 1 and Toggle is 0.
    /// </summary>
    public enum PlayDirection
    {
        Reverse = -1, 
        Toggle = 0,
        Forward = 1
    }
}
