/*
 * Declares a room type that adds no members to DESroom.
 */
namespace landaRia.Project.Living
{
    public class DESliving : DESroom
    {
    }
}
