/*
 * Empty class whose parameterless constructor does nothing.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class BasicHandler
    {
        public BasicHandler()
        {

        }
    }
}
