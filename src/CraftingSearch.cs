/*
 * Adds a text search bar above the crafting recipe list in the inventory screen and narrows the
 * listed recipes to those whose names match. Harmony patches drive it. A postfix on
 * InventoryGui.Update lazily creates a CraftingSearchView and records it as Active. A prefix on
 * UpdateRecipeList swaps the recipe list for the matching subset. Guards on input methods report
 * no input while the field has focus, so typing does not reach game controls. The view debounces
 * edits and then calls UpdateCraftingPanel by reflection.
 */
using HarmonyLib;
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace OctoPack
{
    internal sealed class CraftingSearchView : MonoBehaviour
    {
        /// <summary>
        /// Null until Ensure builds the bar, and Query reads that as an empty search.
        /// </summary>
        internal TMP_InputField Input;
        private InventoryGui gui;
        private RectTransform bar;
        private RectTransform viewport;
        /// <summary>
        /// Set once the viewport has been shrunk, so OnDestroy gives back the 38 units only if they
        /// were taken.
        /// </summary>
        private bool shifted;
        private bool wasVisible;
        /// <summary>
        /// Unscaled time when a debounced refresh is due; -1 means no refresh is pending.
        /// </summary>
        private float refreshAt = -1f;
        internal string Query => Input ? Input.text : "";

        internal void Ensure(InventoryGui owner)
        {
            // Once the bar exists, further calls do nothing; if the reflected fields or the
            // viewport are missing, nothing is changed and bar stays null, so the next Draw tries
            // again.
            if (bar) return;
            gui = owner;
            RectTransform recipeList = AccessTools.Field(typeof(InventoryGui), "m_recipeListRoot").GetValue(owner) as RectTransform;
            // The recipe-name label only supplies the font and material copied onto the search
            // text.
            TMP_Text placeholder = AccessTools.Field(typeof(InventoryGui), "m_recipeName").GetValue(owner) as TMP_Text;
            if (!recipeList || !placeholder) return;
            ScrollRect scrollRect = recipeList.GetComponentInParent<ScrollRect>();
            viewport = scrollRect && scrollRect.viewport ? scrollRect.viewport : recipeList.parent as RectTransform;
            if (!viewport || !viewport.parent) return;

            // Lowers the viewport's top edge by 38 units to free room for the 32-unit bar.
            viewport.offsetMax -= new Vector2(0f, 38f);
            shifted = true;
            bar = Rect("OctoPack_CraftingSearch", viewport.parent);
            bar.sizeDelta = new Vector2(viewport.rect.width, 32f);
            bar.gameObject.AddComponent<Image>().color = new Color(.13f, .105f, .075f, .98f);

            RectTransform inputRect = Rect("SearchInput", bar);
            // The right inset of 36 keeps the text clear of the 32-wide clear button anchored at
            // the bar's right edge.
            Stretch(inputRect, 8f, 36f, 0f, 0f);
            Image inputImage = inputRect.gameObject.AddComponent<Image>();
            inputImage.color = Color.clear;
            Input = inputRect.gameObject.AddComponent<TMP_InputField>();
            Input.targetGraphic = inputImage;
            Input.restoreOriginalTextOnEscape = false;
            Input.lineType = TMP_InputField.LineType.SingleLine;
            Input.characterLimit = 80;
            Input.customCaretColor = true;
            Input.caretColor = new Color(1f, .8f, .4f);
            Input.selectionColor = new Color(.6f, .4f, .15f, .6f);

            RectTransform area = Rect("TextArea", inputRect);
            Stretch(area, 0f, 0f, 0f, 0f);
            area.gameObject.AddComponent<RectMask2D>();
            TextMeshProUGUI text = Text("Text", area, placeholder, "", Color.white);
            TextMeshProUGUI hint = Text("Placeholder", area, placeholder, "Search recipes...", new Color(.72f, .67f, .57f));
            Input.textViewport = area;
            Input.textComponent = text;
            Input.placeholder = hint;
            Input.richText = false;
            // Each edit moves the refresh 0.12 s ahead, so quick typing leads to one refresh after
            // the last keystroke.
            Input.onValueChanged.AddListener(_ => { refreshAt = Time.unscaledTime + .12f; });
            // Submitting only releases focus, because the filter already follows the text as it
            // changes.
            Input.onSubmit.AddListener(_ => { Input.DeactivateInputField(false); if (EventSystem.current) EventSystem.current.SetSelectedGameObject(null); });

            RectTransform clearRect = Rect("Clear", bar);
            clearRect.anchorMin = clearRect.anchorMax = new Vector2(1f, .5f);
            clearRect.pivot = new Vector2(1f, .5f);
            clearRect.sizeDelta = new Vector2(32f, 32f);
            clearRect.anchoredPosition = Vector2.zero;
            Image clearImage = clearRect.gameObject.AddComponent<Image>();
            clearImage.color = new Color(.25f, .18f, .1f);
            Button clearButton = clearRect.gameObject.AddComponent<Button>();
            clearButton.targetGraphic = clearImage;
            // Setting text fires onValueChanged, so clearing also schedules a refresh; the field
            // is then refocused for a new query.
            clearButton.onClick.AddListener(delegate { Input.text = ""; Input.ActivateInputField(); });
            Text("Label", clearRect, placeholder, "×", new Color(.95f, .8f, .55f)).alignment = TextAlignmentOptions.Center;
            Position();
        }

        private static RectTransform Rect(string name, Transform parent)
        {
            GameObject go = new GameObject(name, typeof(RectTransform)) { layer = parent.gameObject.layer };
            RectTransform r = go.transform as RectTransform;
            r.SetParent(parent, false);
            return r;
        }
        private static void Stretch(RectTransform r, float left, float right, float bottom, float top)
        {
            r.anchorMin = Vector2.zero; r.anchorMax = Vector2.one;
            r.offsetMin = new Vector2(left, bottom); r.offsetMax = new Vector2(-right, -top);
        }
        private static TextMeshProUGUI Text(string name, Transform parent, TMP_Text source, string value, Color color)
        {
            RectTransform rect = Rect(name, parent); Stretch(rect, 0, 0, 0, 0);
            TextMeshProUGUI t = rect.gameObject.AddComponent<TextMeshProUGUI>();
            t.font = source.font; t.fontSharedMaterial = source.fontSharedMaterial;
            t.fontSize = 18f; t.color = color; t.text = value; t.alignment = TextAlignmentOptions.MidlineLeft;
            t.textWrappingMode = TextWrappingModes.NoWrap; t.raycastTarget = false; return t;
        }
        private void Position()
        {
            if (!bar || !viewport) return;
            // Resized and moved on every visible frame so it follows layout changes of the list.
            bar.sizeDelta = new Vector2(viewport.rect.width, 32f);
            // Centres the bar 20 units above the viewport's top edge in viewport units: with a
            // height of 32 it spans from 4 to 36 units above, inside the 38 units freed by Ensure.
            bar.position = viewport.TransformPoint(new Vector3(viewport.rect.center.x, viewport.rect.yMax + 20f, 0));
        }
        private void LateUpdate()
        {
            if (!bar) return;
            bool visible = InventoryGui.IsVisible() && BackpackPlugin.Instance && BackpackPlugin.Instance.CraftSearchEnabled.Value;
            bar.gameObject.SetActive(visible);
            // On closing, the query is cleared without notification so no refresh is scheduled,
            // and any pending refresh is dropped; the next opening starts unfiltered.
            if (!visible) { if (wasVisible) { Input.SetTextWithoutNotify(""); Input.DeactivateInputField(false); refreshAt = -1f; } wasVisible = false; return; }
            wasVisible = true;
            Position();
            // Escape while typing clears the query, which schedules a refresh through
            // onValueChanged, and releases focus.
            if (Input.isFocused && UnityEngine.Input.GetKeyDown(KeyCode.Escape)) { Input.text = ""; Input.DeactivateInputField(false); if (EventSystem.current) EventSystem.current.SetSelectedGameObject(null); }
            if (refreshAt >= 0f && Time.unscaledTime >= refreshAt && Player.m_localPlayer)
            {
                refreshAt = -1f;
                // Runs only while a local player exists; otherwise refreshAt is kept and fires
                // once one exists.
                CraftingSearch.Refresh.Invoke(gui, new object[] { true });
                ScrollRect scroll = viewport.GetComponentInParent<ScrollRect>();
                // Returns the possibly shorter list to its top.
                if (scroll) scroll.verticalNormalizedPosition = 1f;
            }
        }
        private void OnDestroy()
        {
            // Gives back the 38-unit shift made in Ensure.
            if (shifted && viewport) viewport.offsetMax += new Vector2(0f, 38f);
            if (bar) Destroy(bar.gameObject);
            // Clears the static reference only if it still points to this view.
            if (CraftingSearch.Active == this) CraftingSearch.Active = null;
        }
    }

    internal static class CraftingSearch
    {
        /// <summary>
        /// Resolved once when the class is first used; Patch checks it before installing anything.
        /// </summary>
        internal static readonly MethodInfo Refresh = AccessTools.Method(typeof(InventoryGui), "UpdateCraftingPanel", new Type[] { typeof(bool) });
        internal static CraftingSearchView Active;
        /// <summary>
        /// Requires the field to be active in the hierarchy, so a hidden bar does not block game
        /// input.
        /// </summary>
        internal static bool Focused => Active && Active.Input && Active.Input.isFocused && Active.Input.gameObject.activeInHierarchy;

        internal static void Patch(Harmony h)
        {
            // Throws before any patch is applied, so a missing method leaves these methods
            // unpatched.
            if (Refresh == null) throw new MissingMethodException("InventoryGui.UpdateCraftingPanel");
            h.Patch(AccessTools.Method(typeof(InventoryGui), "Update"), null, new HarmonyMethod(typeof(CraftingSearch), "Draw"));
            // Priority.Last puts this prefix after the other prefixes, so it replaces the list
            // that they pass on.
            h.Patch(AccessTools.Method(typeof(InventoryGui), "UpdateRecipeList"), new HarmonyMethod(typeof(CraftingSearch), "Filter") { priority = Priority.Last });
            // Prefixes that report false and skip the original while the field is focused.
            h.Patch(AccessTools.Method(typeof(ZInput), "GetButtonDown", new Type[] { typeof(string) }), new HarmonyMethod(typeof(CraftingSearch), "InputGuard"));
            h.Patch(AccessTools.Method(typeof(Player), "TakeInput"), new HarmonyMethod(typeof(CraftingSearch), "InputGuard"));
            // Postfix with the lowest priority, so it runs after the other postfixes and its false
            // is the final result.
            h.Patch(AccessTools.Method(typeof(PlayerController), "TakeInput", new Type[] { typeof(bool) }), null,
                new HarmonyMethod(typeof(CraftingSearch), "ControllerGuard") { priority = Priority.Last });
            h.Patch(AccessTools.Method(typeof(ZInput), "GetButton", new Type[] { typeof(string) }), new HarmonyMethod(typeof(CraftingSearch), "InputGuard"));
        }
        /// <summary>
        /// The original still runs, but its result is overridden while the field is focused.
        /// </summary>
        private static void ControllerGuard(ref bool __result) { if (Focused) __result = false; }
        /// <summary>
        /// Returning false skips the original method and leaves __result false.
        /// </summary>
        private static bool InputGuard(ref bool __result) { if (!Focused) return true; __result = false; return false; }
        private static void Draw(InventoryGui __instance)
        {
            if (!BackpackPlugin.Instance || !BackpackPlugin.Instance.CraftSearchEnabled.Value) return;
            if (!InventoryGui.IsVisible()) return;
            CraftingSearchView view = __instance.GetComponent<CraftingSearchView>();
            if (!view) view = __instance.gameObject.AddComponent<CraftingSearchView>();
            view.Ensure(__instance);
            // Active is set on every visible frame, so Focused follows the view in use.
            Active = view;
        }
        private static void Filter(InventoryGui __instance, ref List<Recipe> __0)
        {
            CraftingSearchView view = __instance.GetComponent<CraftingSearchView>();
            // A blank query leaves the game's list unchanged.
            if (!view || !BackpackPlugin.Instance.CraftSearchEnabled.Value || string.IsNullOrWhiteSpace(view.Query) || __0 == null) return;
            List<Recipe> matches = new List<Recipe>();
            foreach (Recipe recipe in __0)
            {
                // Recipes without a result item have no name to match and are left out while a
                // filter is active.
                if (!recipe || !recipe.m_item) continue;
                string name = recipe.m_item.m_itemData.m_shared.m_name;
                // Matching uses the localised display name, so the query works in the player's
                // language.
                if (Localization.instance != null) name = Localization.instance.Localize(name);
                if (CraftingSearchMatch.Matches(name, view.Query)) matches.Add(recipe);
            }
            // Replacing the argument makes the original method build its list from the matches
            // only.
            __0 = matches;
        }
        internal static void Shutdown()
        {
            // Destroying each view runs its OnDestroy, which restores the viewport and removes the
            // bar.
            foreach (CraftingSearchView view in UnityEngine.Object.FindObjectsByType<CraftingSearchView>(FindObjectsSortMode.None)) UnityEngine.Object.Destroy(view);
            Active = null;
        }
    }
}
