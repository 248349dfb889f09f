/*
 * Chooses between a user and a machine registry base.
 */
using System.Resources;

namespace Privibex.Resources
{
    public enum E_BaseRegistrySelection
    {
        User,
        Machine
    }

}
