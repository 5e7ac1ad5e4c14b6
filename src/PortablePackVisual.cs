/*
 * Builds a copy of the backpack model under a dropped item and keeps it in step with the item's
 * custom data. Bind builds the node tree on first use and scales it against the parent. When any
 * of four data strings, the item or the commit callback changes, it clears the decoded cargo and
 * re-runs every registered hook. Hooks live in a static table keyed by owner and are applied to
 * each visual in the static active list, so a late Register still reaches packs already built.
 * OnDestroy releases the hooks and tears the tree down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OctoPack
{
  [DefaultExecutionOrder(3100)]
  internal sealed class PortablePackVisual:MonoBehaviour
  {
    /// <summary>
    /// Callbacks for one owner: Refresh receives the root, item, decoded inventory and a commit
    /// action (null when Bind had no commit); Release receives the root when the hook or the visual
    /// goes away.
    /// </summary>
    sealed class Hooks
    {
      internal Action<Transform,ItemDrop.ItemData,Inventory,Action> Refresh;
      internal Action<Transform> Release;
    }
    static readonly Dictionary<object,Hooks> hooks=new Dictionary<object,Hooks>();
    /// <summary>
    /// Holds each visual from Build until OnDestroy; Register and Unregister walk it to reach packs
    /// already in the world.
    /// </summary>
    static readonly List<PortablePackVisual> active=new List<PortablePackVisual>();
    readonly List<Renderer> renderers=new List<Renderer>();
    readonly List<PackSeam> seams=new List<PackSeam>();
    Transform spring,roll;
    Inventory contents;
    Action save;
    string cargo,accessories,contactProfile,contactPose;
    /// <summary>
    /// decoded means Decode ran for the current data, and failed that it threw, so cargo is opened
    /// at most once per data change.
    /// </summary>
    bool decoded,failed;
    WorldKeepsakes keepsakes;
    WorldQuiver quiver;
    public Transform Root{get;private set;}
    public ItemDrop.ItemData Item{get;private set;}
    internal static Transform RootFor(ItemDrop drop)
    {
      var visual=drop?drop.GetComponent<PortablePackVisual>():null;
      return visual?visual.Root:null;
    }
    /// <summary>
    /// Loads the asset lazily; a load that throws is reported and returns false, and Asset stays
    /// null, so the next call tries again.
    /// </summary>
    internal static bool Ready()
    {
      var p=BackpackPlugin.Instance;
      if(!p)return false;
      if(p.Asset!=null)return true;
      try{p.Asset=BackpackAsset.Load(null);return p.Asset!=null;}
      catch(Exception e){p.Report(e);return false;}
    }
    internal static void Register(object owner,Action<Transform,ItemDrop.ItemData,Inventory,Action>refresh,Action<Transform>release)
    {
      if(owner==null||refresh==null)throw new ArgumentNullException(owner==null?"owner":"refresh");
      // Releases any earlier hook for the same owner from every visual first, so the Add below
      // never meets a duplicate key.
      Unregister(owner);
      var hook=new Hooks{Refresh=refresh,Release=release};
      hooks.Add(owner,hook);
      foreach(var visual in active.ToArray())
        if(visual&&visual.Root)visual.Refresh(hook);
    }
    internal static void Unregister(object owner)
    {
      if(owner==null||!hooks.TryGetValue(owner,out var hook))return;
      hooks.Remove(owner);
      foreach(var visual in active.ToArray())
        if(visual&&visual.Root)visual.Release(hook);
    }
    internal void Bind(ItemDrop.ItemData item,Transform parent,Vector3 position,Quaternion rotation,Action commit)
    {
      if(released||item==null||!parent||!Ready())return;
      if(!Root)Build(parent);
      Root.localPosition=position;
      Root.localRotation=rotation;
      // Divides the wanted world size by each axis of the parent's world scale, so the pack keeps
      // that size whatever the parent's scaling: size 0.8 under a parent scaled 2 gives local
      // scale 0.4. The 0.0001 floor keeps a flattened parent from causing a division by zero.
      var scale=parent.lossyScale;var size=DroppedPackPhysics.WorldScale(item);
      Root.localScale=new Vector3(size/Mathf.Max(.0001f,Mathf.Abs(scale.x)),
        size/Mathf.Max(.0001f,Mathf.Abs(scale.y)),size/Mathf.Max(.0001f,Mathf.Abs(scale.z)));
      item.m_customData.TryGetValue("OctoPack.Contents.v1",out var cargo);
      item.m_customData.TryGetValue("OctoPack.Accessories.v1",out var accessory);
      item.m_customData.TryGetValue(PortableContactProfile.DataKey,out var profile);
      item.m_customData.TryGetValue(PortableContactProfile.PoseKey,out var pose);
      var changed=Item!=item||this.cargo!=cargo||this.accessories!=accessory
        ||contactProfile!=profile||contactPose!=pose
        ||save!=commit;
      Item=item;save=commit;
      if(changed)
      {
        this.cargo=cargo;this.accessories=accessory;contactProfile=profile;contactPose=pose;decoded=false;contents=null;failed=false;
        foreach(var hook in new List<Hooks>(hooks.Values))Refresh(hook);
        if(quiver!=null)quiver.SetContents(WorldQuiver.Available&&Decode()?contents:null);
      }
      keepsakes?.SetItem(item);
    }
    void Build(Transform parent)
    {
      var plugin=BackpackPlugin.Instance;
      Root=Node("OctoPack_PortableVisual",parent,Vector3.zero);
      var attach=Node("BackpackAttach",Root,BackpackAsset.BonePositions[0]);
      spring=Node("BackpackSpring",attach,Vector3.zero);
      roll=Node("BedrollSwing",spring,BackpackAsset.BonePositions[2]-BackpackAsset.BonePositions[1]);
      var bones=new[]{attach,spring,roll};
      foreach(var part in plugin.Asset.RigidParts)
      {
        var child=Node(part.Mesh.name,part.Bone>=0?bones[part.Bone]:Root,Vector3.zero);
        var filter=child.gameObject.AddComponent<MeshFilter>();
        filter.sharedMesh=part.Mesh;
        if(part.Bone<0)
          seams.Add(new PackSeam(part,Root,bones,filter));
        var render=child.gameObject.AddComponent<MeshRenderer>();
        render.sharedMaterial=plugin.Asset.Materials[part.Material];renderers.Add(render);
      }
      // Joins active before the quiver and keepsakes are made, so a keepsake constructor failure,
      // caught below, still leaves the visual reachable by hooks.
      active.Add(this);
      quiver=new WorldQuiver(Root,spring,renderers);
      try{keepsakes=new WorldKeepsakes(Root,spring,roll,plugin,renderers,gameObject.layer);}
      catch(Exception e){plugin.Report(e);}
    }
    Transform Node(string name,Transform parent,Vector3 position)
    {
      var node=new GameObject(name).transform;
      node.gameObject.layer=gameObject.layer;node.SetParent(parent,false);node.localPosition=position;return node;
    }
    /// <summary>
    /// On failure the error is reported, failed stays true and contents stays null, so Refresh
    /// skips all hooks and Commit refuses to write.
    /// </summary>
    bool Decode()
    {
      if(decoded)return!failed;
      decoded=true;
      try{contents=PackCargo.Open(Item);return true;}
      catch(Exception e){failed=true;BackpackPlugin.Instance?.Report(new InvalidOperationException("Portable backpack cargo could not be decoded; original item data retained.",e));return false;}
    }
    void Refresh(Hooks value)
    {
      if(!Root||Item==null||!Decode())return;
      try{value.Refresh(Root,Item,contents,save==null?null:(Action)Commit);}
      catch(Exception e){BackpackPlugin.Instance?.Report(e);}
    }
    /// <summary>
    /// Writes contents into the item, makes sure a live ItemDrop has its physics and calls save. It
    /// then re-reads all four strings, so a later Bind with the same data does not treat this write
    /// as a change and refresh the hooks again.
    /// </summary>
    void Commit()
    {
      if(save==null||Item==null||contents==null||failed)return;
      PackCargo.Store(Item,contents);
      var live=GetComponent<ItemDrop>();
      if(live)DroppedPackPhysics.Ensure(live);
      save();
      Item.m_customData.TryGetValue("OctoPack.Contents.v1",out cargo);
      Item.m_customData.TryGetValue("OctoPack.Accessories.v1",out accessories);
      Item.m_customData.TryGetValue(PortableContactProfile.DataKey,out contactProfile);
      Item.m_customData.TryGetValue(PortableContactProfile.PoseKey,out contactPose);
    }
    void Release(Hooks value)
    {
      try{value.Release?.Invoke(Root);}catch(Exception e){BackpackPlugin.Instance?.Report(e);}
    }
    /// <summary>
    /// A keepsakes Tick that throws is disposed and cleared, so the error is reported once and that
    /// animation stops while the pack stays.
    /// </summary>
    void LateUpdate()
    {
      if(!Root||!BackpackPlugin.Instance)return;
      quiver?.Tick();
      try{keepsakes?.Tick(Time.deltaTime);}
      catch(Exception e)
      {
        var broken=keepsakes;keepsakes=null;
        try{broken?.Dispose();}catch{}
        BackpackPlugin.Instance.Report(new InvalidOperationException("Portable pack ornament animation stopped after an error; pack and contents remain intact.",e));
      }
    }
    bool released;
    void OnDestroy()
    {
      if(released)return;
      released=true;active.Remove(this);
      foreach(var hook in new List<Hooks>(hooks.Values))Release(hook);
      quiver?.Dispose();keepsakes?.Dispose();
      foreach(var seam in seams)seam.Dispose();seams.Clear();
      // Deactivating first hides the tree at once, because Destroy only takes effect later in the
      // frame.
      if(Root){Root.gameObject.SetActive(false);Destroy(Root.gameObject);}Root=null;
    }
  }
}
