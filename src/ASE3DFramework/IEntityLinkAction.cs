/*
 * Contract for linking and unlinking two entities by id, reporting success as a bool.
 */
using ASETool;

namespace ASE3DFramework
{
    public interface IEntityLinkAction : ISRBindEntity
    {
        bool AddEntityLink(ulong entity1, ulong entity2);
        bool RemoveEntityLink(ulong entity1, ulong entity2);
    }
}
