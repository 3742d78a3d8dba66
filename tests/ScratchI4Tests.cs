using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
public class ScratchI4Tests
{
    [Fact]
    public void Scratch()
    {
        World.Start();
        Profile p = ProfileManager.Instance.CreateNewProfile("Anna");
        p.checkedGamepoints.AddRange(new[] { "loc07_zm01_add_item_CoolRibon", "loc08_HO_WIN_Add_Item_chisel" });
        p.InventoryList.Add(new ProfileInventoryItem { itemName = "Item_bike_emblem", count = 1 });
        World.Load<Loc_07>("Loc_07", 0.5f);
        Host.Click(Host.Find("zn_01"));
        Host.Run(1f);
        var f = typeof(UIHintController).GetField("HintEvent", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        var d = (System.Delegate)f.GetValue(UIHintController.Instance);
        string s = string.Join(",", d.GetInvocationList().Select(x => x.Target + "." + x.Method.Name));
        UIHintController.Instance.ButtonHint();
        Host.Frame();
        s += "\n" + string.Join(",", UIHintController.Instance.transform.Cast<Transform>().Select(t => t.name + ":" + t.gameObject.activeSelf));
        File.WriteAllText("/tmp/i4/scratch.txt", s);
    }
}
