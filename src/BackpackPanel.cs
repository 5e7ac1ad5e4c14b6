/*
 * Lays out the grid rows from baseHeight up to visibleHeight as a separate backpack block below
 * the normal inventory rows. It frames them with a panel that copies the player inventory's
 * background image and carries a cloned "BACKPACK" label, and it hands the panel to BackpackDrag
 * for moving. Per-grid state is kept in a weakly keyed View, reused on every Draw. Unity UI types
 * and the game's private fields are reached through reflection. Two small helpers compute a layout
 * scale and the number of visible rows after loading.
 */
using System; using System.Collections; using System.Collections.Generic; using System.Reflection; using System.Runtime.CompilerServices; using HarmonyLib; using UnityEngine;
namespace OctoPack {
internal static class BackpackPanel {
  /// <summary>
  /// ConditionalWeakTable lets a View die with its grid, so destroyed grids leave no entries to
  /// clean up.
  /// </summary>
  private static readonly ConditionalWeakTable<InventoryGrid,View> views=new ConditionalWeakTable<InventoryGrid,View>();
  /// <summary>
  /// Cells and Corners are reused buffers; Draw refills Cells on each call so the drag callbacks
  /// always see the latest elements.
  /// </summary>
  private sealed class View { internal RectTransform Panel; internal RectTransform Label; internal bool Reported; internal readonly List<object> Cells=new List<object>(); internal readonly Vector3[] Corners=new Vector3[4]; }
  /// <summary>
  /// Unity's implicit bool rejects destroyed objects, so a destroyed grid or panel, a grid never
  /// drawn, or an inactive panel yields null.
  /// </summary>
  internal static RectTransform VisiblePanel(InventoryGrid grid) { View view; return grid && views.TryGetValue(grid,out view) && view.Panel && view.Panel.gameObject.activeInHierarchy ? view.Panel : null; }
  private static object Get(object o,string n) { return o.GetType().GetProperty(n).GetValue(o,null); }
  /// <summary>
  /// Missing properties are skipped silently; non-enum IConvertible values are converted first, so
  /// passing 20 to a float property stores 20f.
  /// </summary>
  private static void Set(object o,string n,object v) { PropertyInfo p=o.GetType().GetProperty(n); if(p==null){return;} if(v!=null && !p.PropertyType.IsInstanceOfType(v) && v is IConvertible && !p.PropertyType.IsEnum){v=Convert.ChangeType(v,p.PropertyType);} p.SetValue(o,v,null); }
  /// <summary>
  /// Reads the x and y fields of whatever object the element's Position property returns.
  /// </summary>
  private static Vector2Int Position(object element) { object position=Get(element,"Position"); return new Vector2Int((int)AccessTools.Field(position.GetType(),"x").GetValue(position),(int)AccessTools.Field(position.GetType(),"y").GetValue(position)); }
  /// <summary>
  /// Scans every loaded assembly, so it returns null until the UI assembly is loaded.
  /// </summary>
  private static Type ImageType() { foreach(Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()){Type type=assembly.GetType("UnityEngine.UI.Image",false);if(type!=null){return type;}} return null; }
  private static RectTransform Image(string name,Transform parent,Color color) { GameObject o=new GameObject(name,typeof(RectTransform)){layer=parent.gameObject.layer}; RectTransform r=(RectTransform)o.transform; r.SetParent(parent,false); Component image=o.AddComponent(ImageType()); Set(image,"color",color); Set(image,"raycastTarget",false); return r; }
  /// <summary>
  /// Returns null when the GUI, its m_player component or its "Bkg" child is missing.
  /// </summary>
  private static object Background() { InventoryGui gui=InventoryGui.instance; if(!gui){return null;} Component player=AccessTools.Field(typeof(InventoryGui),"m_player")?.GetValue(gui) as Component; if(!player){return null;} Transform bkg=player.transform.Find("Bkg"); return bkg?bkg.GetComponent(ImageType()):null; }
  /// <summary>
  /// Only listed properties present on the source are copied, but raycastTarget is always set, even
  /// with a null source.
  /// </summary>
  private static void CopyImage(object target,object source,bool acceptsInput=false) { if(target==null){return;} if(source!=null){foreach(string n in new[]{"sprite","overrideSprite","material","color","type","pixelsPerUnitMultiplier","preserveAspect","fillCenter"}){PropertyInfo p=source.GetType().GetProperty(n);if(p!=null){Set(target,n,p.GetValue(source,null));}}} Set(target,"raycastTarget",acceptsInput); }
  internal static void Draw(InventoryGrid grid,IEnumerable elements,Inventory inv,int baseHeight,int visibleHeight,int extra) {
    RectTransform first=null;Vector2 origin=Vector2.zero;float dx=0,dy=0;object firstAmount=null,firstButton=null;View view=views.GetOrCreateValue(grid);List<object> cells=view.Cells;cells.Clear();
    // The element at (0,0) is the reference cell: its position is the origin, and its amount label
    // and button are styled copies for the backpack.
    foreach(object element in elements){cells.Add(element);Vector2Int p=Position(element);RectTransform rect=((Component)element).transform as RectTransform;if(rect && p.x==0 && p.y==0){first=rect;origin=rect.anchoredPosition;firstAmount=AccessTools.Field(element.GetType(),"m_amount").GetValue(element);firstButton=AccessTools.Field(element.GetType(),"m_button").GetValue(element);}}
    if(!first){return;}
    Component player=InventoryGui.instance?AccessTools.Field(typeof(InventoryGui),"m_player").GetValue(InventoryGui.instance) as Component:null;Transform panelParent=player?player.transform:first.parent;
    // Cell spacing is measured from the neighbours at (1,0) and (0,1).
    foreach(object element in cells){Vector2Int p=Position(element);RectTransform rect=((Component)element).transform as RectTransform;if(rect){if(p.x==1&&p.y==0){dx=rect.anchoredPosition.x-origin.x;}if(p.x==0&&p.y==1){dy=rect.anchoredPosition.y-origin.y;}}}
    // If a neighbour is missing or overlaps, spacing falls back to the cell size, with y negative
    // so rows grow downward.
    if(Mathf.Abs(dx)<1){dx=first.rect.width;}if(Mathf.Abs(dy)<1){dy=-first.rect.height;}
    int extraRows=Math.Max(0,visibleHeight-baseHeight);float gap=42;Vector2 min=new Vector2(float.PositiveInfinity,float.PositiveInfinity),max=new Vector2(float.NegativeInfinity,float.NegativeInfinity);Vector3[] corners=view.Corners;
    // Only backpack rows are moved, shifted down by the 42-unit gap. Their corners, converted into
    // the panel parent's space, grow the bounding box, and each button takes the reference
    // button's colours and image.
    foreach(object element in cells){Vector2Int p=Position(element);if(p.y<baseHeight||p.y>=visibleHeight){continue;}RectTransform rect=((Component)element).transform as RectTransform;if(!rect){continue;}rect.anchoredPosition=new Vector2(origin.x+p.x*dx,origin.y+p.y*dy-gap);rect.GetWorldCorners(corners);foreach(Vector3 corner in corners){Vector2 local=panelParent.InverseTransformPoint(corner);min=Vector2.Min(min,local);max=Vector2.Max(max,local);}object button=AccessTools.Field(element.GetType(),"m_button").GetValue(element);Set(button,"colors",Get(firstButton,"colors"));object graphic=Get(button,"targetGraphic");if(graphic!=null){CopyImage(graphic,Get(firstButton,"targetGraphic"),true);Set(graphic,"color",Get(Get(firstButton,"colors"),"normalColor"));}}
    // The panel is built once per grid and placed first among its siblings so it renders behind
    // the cells; the label enum value is chosen by name, so either alignment enum type works.
    if(!view.Panel){view.Panel=Image("OctoPackPanel",panelParent,Color.white);view.Panel.SetAsFirstSibling();Component sampleLabel=firstAmount as Component;if((object)sampleLabel!=null){GameObject labelObject=UnityEngine.Object.Instantiate(sampleLabel.gameObject,view.Panel);labelObject.name="OctoPackLabel";labelObject.SetActive(true);view.Label=labelObject.transform as RectTransform;Component label=labelObject.GetComponent(sampleLabel.GetType());Set(label,"enabled",true);Set(label,"enableAutoSizing",false);Set(label,"text","BACKPACK");Set(label,"fontSize",20f);Set(label,"color",Color.white);Set(label,"raycastTarget",false);PropertyInfo alignment=label.GetType().GetProperty("alignment");if(alignment!=null){string value=Enum.IsDefined(alignment.PropertyType,"Center")?"Center":Enum.IsDefined(alignment.PropertyType,"MiddleCenter")?"MiddleCenter":null;if(value!=null){alignment.SetValue(label,Enum.Parse(alignment.PropertyType,value),null);}}}}
    // With no backpack rows the panel is only hidden, keeping the View for later draws.
    if(view.Panel.parent!=panelParent){view.Panel.SetParent(panelParent,false);}view.Panel.gameObject.SetActive(extraRows>0);if(extraRows==0){return;}
    object background=Background();Component image=view.Panel.GetComponent(ImageType());CopyImage(image,background,false);Set(image,"enabled",true);Set(image,"maskable",false);
    // The panel spans the cell bounds plus padding. For bounds 300×70 the size is 320×114, leaving
    // room above for the label.
    Vector2 size=max-min+new Vector2(20,44);Vector2 center=(min+max)*0.5f+new Vector2(0,12);view.Panel.anchorMin=view.Panel.anchorMax=new Vector2(.5f,.5f);view.Panel.pivot=new Vector2(.5f,.5f);view.Panel.sizeDelta=size;view.Panel.localPosition=new Vector3(center.x,center.y-12,0);
    // The label hangs 5 units below the panel's top edge, 6 units inset on each side.
    if(view.Label){view.Label.anchorMin=view.Label.anchorMax=new Vector2(.5f,1f);view.Label.pivot=new Vector2(.5f,1f);view.Label.anchoredPosition=new Vector2(0,-5);view.Label.sizeDelta=new Vector2(size.x-12,24);}
    BackpackPlugin plugin=BackpackPlugin.Instance;BackpackDrag.Place(view.Panel,plugin.BackpackPanelMoved,plugin.BackpackPanelPosition,delta=>{
      // The delta is local to the panel parent; TransformVector turns it into world space, so
      // cells under any parent move by the same amount as the panel.
      view.Panel.localPosition+=(Vector3)delta;Vector3 childDelta=panelParent.TransformVector(delta);foreach(object element in cells){Vector2Int p=Position(element);if(p.y>=baseHeight&&p.y<visibleHeight&&element is Component component){component.transform.position+=childDelta;}}
    },(point,camera)=>{
      if(!plugin.SwampKeyEnabled.Value){return true;}
      // While SwampKeyEnabled is on, a point over a backpack cell holding an item whose drop
      // prefab is named "CryptKey" returns false; every other point returns true.
      foreach(object element in cells){Vector2Int p=Position(element);if(p.y<baseHeight||p.y>=visibleHeight){continue;}ItemDrop.ItemData item=inv.GetItemAt(p.x,p.y);if(item!=null && item.m_dropPrefab!=null && item.m_dropPrefab.name=="CryptKey" && element is Component component && RectTransformUtility.RectangleContainsScreenPoint(component.transform as RectTransform,point,camera)){return false;}}
      return true;
    },null);
    // Logs the panel's layer, size and image state once per View.
    if(!view.Reported){view.Reported=true;Component panelImage=view.Panel.GetComponent(ImageType());Component source=background as Component;Debug.Log("OctoPack UI background: layer="+view.Panel.gameObject.layer+", parentLayer="+(view.Panel.parent as Transform).gameObject.layer+", size="+size+", source="+(source?source.name:"missing")+", sprite="+(Get(panelImage,"sprite")??"none")+", overrideSprite="+(Get(panelImage,"overrideSprite")??"none")+", color="+Get(panelImage,"color")+", enabled="+Get(panelImage,"enabled"));}
  }
}
/// <summary>
/// Returns 1 when either input is not positive, and never scales up. Example: available 900 with
/// heights 600 and 400 and gap 100 gives 900/1100 ≈ 0.82.
/// </summary>
internal static class BackpackLayoutFit { internal static float Scale(float available,float playerHeight,float chestHeight,float gap) { float total=playerHeight+chestHeight+gap; return total<=0||available<=0?1:Math.Min(1,available/total); } }
/// <summary>
/// Saved and inferred counts are used only within baseline to 64, and they can only raise the
/// capacity result. Example: capacity 5, saved 7, inferred 80 gives 7.
/// </summary>
internal static class BackpackLoadLayout { internal static int VisibleRows(int saved,int baseline,int extra,int width,int occupiedRow,int inferred) { int rows=BackpackCapacity.Height(width,baseline,extra,occupiedRow); if(saved>=baseline&&saved<=64){rows=Math.Max(rows,saved);} if(inferred>=baseline&&inferred<=64){rows=Math.Max(rows,inferred);} return rows; } }
}
