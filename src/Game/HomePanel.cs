/*
 * Adds no members of its own and behaves exactly as UpgradeButtonHolderPanel.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class HomePanel : UpgradeButtonHolderPanel
    {

    }
}
