/*
 * Declares an empty internal class Scheduler, with no fields or members.
 */
namespace Beaver.test
{
    class Scheduler
    {
    }
}
