// Constants.X means the namespace GarlaLio.Interface.Constants, not the internal Mindscape.LightSpeed.Migrations.Constants.
global using Constants = GarlaLio.Interface.Constants;
