namespace Mindscape.LightSpeed.Migrations
{
}
