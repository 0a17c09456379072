namespace Robotlegs.Bender { }
