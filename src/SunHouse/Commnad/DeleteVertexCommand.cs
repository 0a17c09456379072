/*
 * Declares a command with only an empty constructor and no Execute override.
 */
namespace SunHouse.Commnad
{
    public class DeleteVertexCommand : BaseCommand
    {
        public DeleteVertexCommand()
        {
        }
    }
}
