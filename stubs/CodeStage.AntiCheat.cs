// Stand-in for the Anti-Cheat Toolkit (a Unity asset that no registry serves): Click names its namespace
// and uses none of its types, so the namespace alone is here.
namespace CodeStage.AntiCheat.ObscuredTypes { }
