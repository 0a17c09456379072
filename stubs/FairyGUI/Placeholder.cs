namespace FairyGUI { }
