/*
 * Enum with two members, Up and Down, naming a direction.
 */
namespace Mindscape.LightSpeed.Migrations
{
    public enum Direction
    {
        Up,
        Down
    }
}
