/*
 * Declares BaseCommand, an empty public class with no members.
 */
namespace JalviNo.CalteNo.Domain.Core
{
    public class BaseCommand
    {
    }
}
