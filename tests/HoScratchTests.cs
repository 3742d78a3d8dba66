using System;
using System.Reflection;
using UnityEngine;

// Temporary: registers the two-round HO scenes until Scenes.Start does.
public static class HoScratch
{
    public static void Register()
    {
        MethodInfo reg = typeof(Scenes).GetMethod("RegisterLocation", BindingFlags.NonPublic | BindingFlags.Static);
        foreach (Type t in new[] { typeof(Loc_08_HO), typeof(Loc_12_HO), typeof(Loc_15_HO), typeof(Loc_20_HO) })
            reg.Invoke(null, new object[] { t.Name, t });
    }
}
