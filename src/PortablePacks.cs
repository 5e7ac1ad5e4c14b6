/*
 * Lets the local player drop the equipped backpack as a networked world item and pick it back up.
 * Install binds the drop shortcut and patches Humanoid.Pickup and the bool-returning Inventory add
 * and move methods. With those patches, a pack holding cargo is refused unless a Permit scope is
 * open on the current thread. InstallData keeps such packs from timed despawn and attaches
 * DroppedPack handling on Start and SlowUpdate. Tick reads the shortcut and calls Drop, which
 * spawns a one-item clone through Spawn. Pickup reverses this, putting back the drop's stack when
 * equipping fails.
 */
using BepInEx;
using BepInEx.Bootstrap;
using BepInEx.Configuration;
using HarmonyLib;
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace OctoPack
{
  internal static class PortablePacks
  {
    /// <summary>
    /// Per-thread count of open Permit scopes; scopes may nest, and Permitted holds while any is
    /// open.
    /// </summary>
    [ThreadStatic]
    static int permitted;
    static ConfigEntry<KeyboardShortcut> dropKey;
    static Type lantern;
    static MethodInfo prepare, accessory, flush;
    static bool resolved;
    internal static bool Permitted => permitted > 0;
    /// <summary>
    /// Meant for a using block: the scope raises the count and Dispose lowers it, so the gate opens
    /// only for calls inside it on this thread.
    /// </summary>
    internal static IDisposable Permit()
    {
      return new Scope();
    }
    /// <summary>
    /// Looks up the optional companion plugin by its id once, setting resolved even when the plugin
    /// is absent. A missing plugin or method leaves its field null, so the wrappers below do
    /// nothing or return false. Invoke is given a null target, so the methods are called as static.
    /// </summary>
    static void Resolve()
    {
      if (resolved)
        return;
      resolved = true;
      if (!Chainloader.PluginInfos.TryGetValue("OctoPack_addon_Lantern", out var plugin))
        return;
      lantern = plugin.Instance.GetType();
      prepare = AccessTools.Method(lantern, "PreparePortablePack");
      accessory = AccessTools.Method(lantern, "IsPortablePackAccessory");
      flush = AccessTools.Method(lantern, "FlushPortablePack");
    }
    internal static void Prepare(Player p)
    {
      WorldQuiver.Prepare(p);
      Resolve();
      prepare?.Invoke(null, new object[] { p });
    }
    internal static bool Accessory(Player p, ItemDrop.ItemData item)
    {
      Resolve();
      return accessory != null && (bool)accessory.Invoke(null, new object[] { p, item });
    }
    internal static void Flush(Transform root)
    {
      Resolve();
      if (root)
        flush?.Invoke(null, new object[] { root });
    }
    internal static void Install(Harmony harmony, ConfigFile config)
    {
      // The default uses left Shift; Tick also accepts right Shift while the setting still equals
      // this default.
      dropKey = config.Bind("General","DropPackKey",
        new KeyboardShortcut(KeyCode.R,KeyCode.LeftShift),
        "Drop the equipped backpack with its contents, arm and lantern intact. Default Shift+R accepts either Shift. Pick it up to equip it again.");
      harmony.Patch(AccessTools.Method(typeof(Humanoid),"Pickup",new[]{typeof(GameObject),typeof(bool),typeof(bool)}),
        prefix:new HarmonyMethod(typeof(PortablePacks),nameof(Pickup)){priority=Priority.First});
      // Patches every public or non-public overload with one of the three names that returns bool
      // and takes an ItemData parameter.
      foreach (var method in typeof(Inventory).GetMethods(BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic)
        .Where(m=>m.ReturnType==typeof(bool)
        &&new[]{"AddItem","CanAddItem","MoveItemToThis"}.Contains(m.Name)
        &&m.GetParameters().Any(p=>p.ParameterType==typeof(ItemDrop.ItemData))))
        harmony.Patch(method,prefix:new HarmonyMethod(typeof(PortablePacks),nameof(InventoryGate)){priority=Priority.First});
    }
    internal static void InstallData(Harmony harmony)
    {
      // KeepCargo returning false skips TimedDestruction, so a pack that still holds cargo does
      // not despawn.
      harmony.Patch(AccessTools.Method(typeof(ItemDrop),"TimedDestruction"),
        prefix:new HarmonyMethod(typeof(PortablePacks),nameof(KeepCargo)));
      harmony.Patch(AccessTools.Method(typeof(ItemDrop),"Start"),
        postfix:new HarmonyMethod(typeof(DroppedPack),nameof(DroppedPack.Ensure)));
      harmony.Patch(AccessTools.Method(typeof(ItemDrop),"SlowUpdate"),
        postfix:new HarmonyMethod(typeof(DroppedPack),nameof(DroppedPack.Ensure)));
    }
    /// <summary>
    /// Setting __result false and returning false makes the patched call report failure without
    /// running; any ItemData argument with loaded cargo triggers this.
    /// </summary>
    static bool InventoryGate(object[] __args,ref bool __result)
    {
      if (Permitted)
        return true;
      foreach (var arg in __args)
        if (arg is ItemDrop.ItemData target&&PackCargo.Loaded(target))
        {
          __result=false;
          return false;
        }
      return true;
    }
    /// <summary>
    /// Only the network owner reloads the item data before the check; other clients test what they
    /// last loaded.
    /// </summary>
    static bool KeepCargo(ItemDrop __instance)
    {
      var view=__instance.GetComponent<ZNetView>();
      if (view&&view.IsValid()&&view.IsOwner())
        __instance.Load();
      return !PackCargo.Loaded(__instance.m_itemData);
    }
    internal static void Tick()
    {
      var wearer=Player.m_localPlayer;
      if (!wearer||wearer.IsDead()||wearer.IsTeleporting()||InventoryGui.IsVisible()||Menu.IsVisible()||TextInput.IsVisible()||Console.IsVisible()||(Chat.instance&&Chat.instance.HasFocus())||Minimap.IsOpen())
        return;
      // Passes when the configured shortcut is down, or when the setting is still the left-Shift
      // default and Shift+R with right Shift is down. Rebinding to another key turns that
      // right-Shift fallback off.
      if (!dropKey.Value.IsDown()&&(!dropKey.Value.Equals(new KeyboardShortcut(KeyCode.R,KeyCode.LeftShift))
        ||!new KeyboardShortcut(KeyCode.R,KeyCode.RightShift).IsDown()))
        return;
      Drop(wearer);
    }
    /// <summary>
    /// Records the pack root's pose (or the configured offset from the player when there is no
    /// root) and the player's velocity before StoreOnStand runs the callback. The callback stamps
    /// and spawns the item and returns false when no drop results. Exceptions are reported, the
    /// player is told, and Drop returns false.
    /// </summary>
    internal static bool Drop(Player p)
    {
      if (PackEquipment.Item(p)==null)
        return false;
      try
      {
        var root=BackpackPlugin.GetPackRoot(p);
        var position=root?root.position:p.transform.TransformPoint(BackpackPlugin.Instance.PackOffset.Value);
        var rotation=root?root.rotation:p.transform.rotation;
        var rigidBody=p.GetComponent<Rigidbody>();
        var velocity=rigidBody?rigidBody.linearVelocity:Vector3.zero;
        return PackEquipment.StoreOnStand(p,item=>
        {
          DroppedPackPhysics.Stamp(item);
          var dropped=Spawn(item,position,rotation,p,velocity);
          if (!dropped)
            return false;
          dropped.m_autoPickup=false;
          return true;
        });
      }
      catch (Exception error)
      {
        BackpackPlugin.Instance.Report(error);
        Notice(p,"The backpack could not be dropped. Your equipped pack and contents were retained.");
        return false;
      }
    }
    /// <summary>
    /// Throws unless this client owns the spawned network view and it has a ZDO. Any throw destroys
    /// the half-made instance, through ZNetScene when present, and is rethrown so the caller keeps
    /// the original pack.
    /// </summary>
    internal static ItemDrop Spawn(ItemDrop.ItemData item,Vector3 position,Quaternion rotation,Player wearer=null,Vector3 inheritedVelocity=default)
    {
      GameObject instance=null;
      try
      {
        instance=UnityEngine.Object.Instantiate(item.m_dropPrefab,position,rotation);
        var drop=instance.GetComponent<ItemDrop>();
        if (!drop)throw new InvalidOperationException("Backpack carrier has no native ItemDrop.");
        var view=drop.GetComponent<ZNetView>();
        if (!view||!view.IsValid()||!view.IsOwner()||view.GetZDO()==null)
          throw new InvalidOperationException("Backpack world item has no authoritative save owner; original pack retained.");
        drop.m_itemData=item.Clone();
        drop.m_itemData.m_stack=1;
        drop.m_autoPickup=false;
        var physics=DroppedPackPhysics.Ensure(drop);
        if (wearer)physics.Release(wearer,inheritedVelocity);
        (AccessTools.Field(typeof(ItemDrop),"m_onDrop").GetValue(drop)as Action<ItemDrop>)?.Invoke(drop);
        DroppedPack.SaveNative(drop);
        return drop;
      }
      catch
      {
        if (instance)
        {
          if (ZNetScene.instance)ZNetScene.instance.Destroy(instance);
          else UnityEngine.Object.Destroy(instance);
        }
        throw;
      }
    }
    /// <summary>
    /// Acts only when the local player picks up a pack; otherwise the original Pickup runs. For a
    /// pack it always skips the original and sets __result itself, true only once the pack is
    /// installed.
    /// </summary>
    static bool Pickup(Humanoid __instance,GameObject go,ref bool __result)
    {
      var player=__instance as Player;
      var drop=go?go.GetComponent<ItemDrop>():null;
      if (player!=Player.m_localPlayer||!drop)
        return true;
      var view=drop.GetComponent<ZNetView>();
      if (view&&view.IsValid()&&view.IsOwner())drop.Load();
      if (!PackItems.Is(drop.m_itemData))
        return true;
      __result=false;
      if (player.IsDead()||player.IsTeleporting()||!view||!view.IsValid()||!view.IsOwner()
        ||!(bool)AccessTools.Method(typeof(ItemDrop),"CanPickup",new[]{typeof(bool)})
          .Invoke(drop,new object[]{true}))
        return false;
      try
      {
        drop.Load();
        Flush(PortablePackVisual.RootFor(drop));
        if (drop.m_itemData.m_stack<1)
          return false;
        if (!PackEquipment.CanRecover(player))
        {
          Notice(player,"Take off your current backpack before picking up another.");
          return false;
        }
        var item=drop.m_itemData.Clone();
        PackCargo.Plan(player,item);
        // Stack 0 is saved before equipping, so the drop reads as taken, and the check above
        // refuses it, while PickupDetached runs. The finally restores stack 1 if installing fails
        // or throws.
        drop.m_itemData.m_stack=0;
        DroppedPack.SaveNative(drop);
        var installed=false;
        try{installed=PackEquipment.PickupDetached(player,item);}
        finally
        {
          if (!installed)
          {
            drop.m_itemData.m_stack=1;
            DroppedPack.SaveNative(drop);
          }
        }
        if (!installed)return false;
        __result=true;
        // A failed destroy is only reported, since the pack is already installed and the drop's
        // saved stack is 0.
        try{ZNetScene.instance.Destroy(go);}
        catch(Exception e){BackpackPlugin.Instance.Report(e);}
        return false;
      }
      catch(Exception e)
      {
        BackpackPlugin.Instance.Report(e);
        Notice(player,"Backpack pickup was refused; its original contents remain saved on the pack.");
        return false;
      }
    }
    internal static void Notice(Player p,string text)
    {
      if (p)p.Message(MessageHud.MessageType.Center,text,0,null);
    }
    sealed class Scope : IDisposable
    {
      internal Scope()=>permitted++;
      public void Dispose()=>permitted--;
    }
  }
}
