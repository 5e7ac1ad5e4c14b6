/*
 * Builds right and left copies of a model's visible geometry under two new child roots of the
 * source, and hides the original renderers while the copy is alive. TryCreate first tries a
 * name-based or shared-mesh pairing of whole mesh renderers. Otherwise it welds all mesh vertices
 * in one frame, joins them into connected islands with union-find, splits the island centres into
 * two groups with PairIslands.Group, and cuts each renderer's mesh into per-side meshes. Non-mesh
 * renderers are moved under the nearer side. Dispose moves those effects back before destroying
 * the roots, and re-enables the originals.
 */
using System;
using System.Collections.Generic;
using BepInEx.Bootstrap;
using HarmonyLib;
using OctoPack;
using UnityEngine;

namespace OctoPack
{
    /// <summary>Splits a model into right and left halves, either from
    /// side-named transforms or from connected mesh islands. Pairing rejects
    /// rather than guessing unrelated pieces.</summary>
    internal sealed class PairedVisual : IDisposable
    {
        /// <summary>
        /// Right receives side 0 and Left receives side 1; both are parented to the source.
        /// </summary>
        internal Transform Left, Right;
        /// <summary>
        /// Never throws: any exception becomes a null result with its type and message as the
        /// reason. Every snapshot is disposed on all paths; the built meshes keep copied arrays,
        /// not the snapshot meshes.
        /// </summary>
        internal static PairedVisual TryCreate(Transform source, out string reason)
        {
            reason = "";
            var snapshots = new List<PairMeshSnapshot>();
            try { return Create(source, snapshots, out reason); }
            catch (Exception e) { reason = e.GetType().Name + ": " + e.Message; return null; }
            finally { foreach (var s in snapshots) s.Dispose(); }
        }
        private static PairedVisual Create(Transform source, List<PairMeshSnapshot> snapshots, out string reason)
        {
            // This reason stands for every null return below, including a failed native pairing.
            reason = "No separable mesh islands";
            var native = TryNativePair(source);
            if (native != null) return native;
            var faces = new List<Face>();
            var points = new List<Vector3>();
            var ids = new Dictionary<Vector3Int, int>();
            var parent = new List<int>();
            // Union-find root lookup with path halving, which shortens chains as it walks.
            Func<int,int> find = (i) => { while (parent[i] != i) { parent[i] = parent[parent[i]]; i = parent[i]; } return i; };
            Func<Vector3,int> point = (p) =>
            {
                // Welds vertices by rounding positions to 0.00001 units, so seams and touching
                // parts of different renderers share one id; for example, x 0.123456 becomes
                // 12346.
                var q = new Vector3Int(Mathf.RoundToInt(p.x * 100000f), Mathf.RoundToInt(p.y * 100000f), Mathf.RoundToInt(p.z * 100000f));
                int id; if (ids.TryGetValue(q, out id)) return id;
                id = points.Count; ids[q]=id; points.Add(p); parent.Add(id); return id;
            };
            foreach (var r in source.GetComponentsInChildren<Renderer>(true))
            {
                // Other renderer types carry no mesh to split; Finish moves them as effects.
                if (!(r is MeshRenderer) && !(r is SkinnedMeshRenderer)) continue;
                var snapshot = PairMeshSnapshot.Read(r);
                if (snapshot == null) continue;
                snapshots.Add(snapshot);
                var m = snapshot.Mesh;
                var local = m.vertices;
                var m2s = ShaftShape.RelativeTo(r.transform, source);
                var vertexIds = new int[local.Length];
                // Each vertex is mapped through the ShaftShape.RelativeTo matrix, which puts every
                // renderer's vertices into one frame before welding.
                for (int v=0;v<local.Length;v++) vertexIds[v]=point(m2s.MultiplyPoint3x4(local[v]));
                for (int sub=0;sub<m.subMeshCount;sub++)
                {
                    var tri=m.GetTriangles(sub);
                    for (int t=0;t<tri.Length;t+=3)
                    {
                        int a=vertexIds[tri[t]],b=vertexIds[tri[t+1]],c=vertexIds[tri[t+2]];
                        // Joins the triangle's three welded points. Island keeps point a and is
                        // resolved with find later, since roots keep changing while triangles are
                        // merged.
                        parent[find(b)] = find(a);
                        parent[find(c)] = find(a);
                        faces.Add(new Face{Renderer=r,Mesh=m,Sub=sub,A=tri[t],B=tri[t+1],C=tri[t+2],Island=a});
                    }
                }
            }
            if (faces.Count == 0) return null;
            var sum = new Dictionary<int, Vector3>(); var count = new Dictionary<int, int>();
            // Each welded point is summed once under its root, so an island's weight is its count
            // of distinct positions, not of raw vertices.
            for (int i=0;i<points.Count;i++) { int r=find(i); sum[r] = sum.TryGetValue(r, out var s) ? s + points[i] : points[i]; count[r] = count.TryGetValue(r, out var c) ? c+1 : 1; }
            // A single island cannot be split.
            if (sum.Count < 2) return null;
            var center = new Dictionary<int, Vector3>();
            foreach (var kv in sum) center[kv.Key] = kv.Value / count[kv.Key];
            var islandIds = new List<int>(center.Keys); var centroids = new double[islandIds.Count][]; var weights=new int[islandIds.Count];
            for (int i=0;i<islandIds.Count;i++) { var p=center[islandIds[i]]; centroids[i]=new double[]{p.x,p.y,p.z}; weights[i]=count[islandIds[i]]; }
            var groups = PairIslands.Group(centroids, weights);
            if (groups == null) return null;
            var side = new Dictionary<int,int>(); for(int i=0;i<islandIds.Count;i++) side[islandIds[i]]=groups[i];
            var lists = new[] { new List<Face>(), new List<Face>() };
            foreach (var f in faces) lists[side[find(f.Island)]].Add(f);
            // Each side must hold at least 12% of all faces; with 1000 faces, a 110 to 890 split
            // is rejected.
            if (lists[0].Count < faces.Count * .12f || lists[1].Count < faces.Count * .12f) return null;
            var pair = new PairedVisual();
            try
            {
                pair.CreateRoots(source);
                for (int s=0;s<2;s++)
                {
                    var byRenderer = new Dictionary<Renderer, List<Face>>();
                    // Faces are grouped by renderer, so each source renderer yields at most one
                    // new object per side.
                    foreach (var f in lists[s]) { List<Face> l; if (!byRenderer.TryGetValue(f.Renderer,out l)) byRenderer[f.Renderer]=l=new List<Face>(); l.Add(f); }
                    foreach (var rg in byRenderer)
                    {
                        // All faces of one renderer share one snapshot mesh, since Read is called
                        // once per renderer.
                        var src = rg.Value[0].Mesh;
                        var vertices=src.vertices; var normals=src.normals; var uv=src.uv; var uv2=src.uv2; var tan=src.tangents; var colors=src.colors;
                        var map = new Dictionary<int,int>(); var oldToNew=new List<int>();
                        var subs=new List<int>[src.subMeshCount]; for (int sm=0;sm<subs.Length;sm++) subs[sm]=new List<int>();
                        foreach(var f in rg.Value)
                        {
                            foreach(var oldIndex in new[]{f.A,f.B,f.C})
                            {
                                int mapped;
                                // Compacts the used vertices in first-use order; faces (5,9,2) and
                                // (9,2,7) give oldToNew [5,9,2,7] and indices 0,1,2,1,2,3.
                                if (!map.TryGetValue(oldIndex,out mapped)) { mapped=oldToNew.Count; map[oldIndex]=mapped; oldToNew.Add(oldIndex); }
                                subs[f.Sub].Add(mapped);
                            }
                        }
                        var mesh = new Mesh(); mesh.name = "OctoPack_PairedMesh";
                        pair.Own(mesh);
                        // The index format is set before the geometry, so sources with 32-bit
                        // indices keep them.
                        mesh.indexFormat=src.indexFormat;
                        mesh.vertices=Copy(vertices,oldToNew);
                        // Unity returns an empty array for a missing channel, so an attribute is
                        // copied only when it covers every vertex.
                        if(normals.Length==vertices.Length) mesh.normals=Copy(normals,oldToNew);
                        if(uv.Length==vertices.Length) mesh.uv=Copy(uv,oldToNew);
                        if(uv2.Length==vertices.Length) mesh.uv2=Copy(uv2,oldToNew);
                        if(tan.Length==vertices.Length) mesh.tangents=Copy(tan,oldToNew);
                        if(colors.Length==vertices.Length) mesh.colors=Copy(colors,oldToNew);
                        // Keeping the full submesh count, empty ones included, keeps submesh
                        // indices aligned with the copied sharedMaterials.
                        mesh.subMeshCount=subs.Length;
                        for(int sm=0;sm<subs.Length;sm++) mesh.SetTriangles(subs[sm],sm);
                        mesh.RecalculateBounds();
                        var go = new GameObject(rg.Key.name) { layer=rg.Key.gameObject.layer };
                        // Group 0, the one seeded from the heaviest island, goes under Right.
                        go.transform.SetParent(s==0?pair.Right:pair.Left,false);
                        var relative=ShaftShape.RelativeTo(rg.Key.transform, source);
                        // The roots sit at the source's local origin. Splitting the
                        // source-relative matrix into position, rotation and scale therefore
                        // places the copy where the original renderer was.
                        go.transform.localPosition=relative.GetColumn(3);
                        go.transform.localRotation=relative.rotation; go.transform.localScale=relative.lossyScale;
                        go.AddComponent<MeshFilter>().sharedMesh=mesh;
                        var mr=go.AddComponent<MeshRenderer>(); mr.sharedMaterials=rg.Key.sharedMaterials; mr.shadowCastingMode=rg.Key.shadowCastingMode; mr.receiveShadows=rg.Key.receiveShadows; mr.enabled=rg.Key.enabled;
                    }
                }
                // Only renderers that contributed faces are hidden; one whose mesh could not be
                // read stays visible.
                var originals=new HashSet<Renderer>(); foreach(var f in faces) originals.Add(f.Renderer);
                pair.Finish(source,originals);
                return pair;
            }
            catch { pair.Dispose(); throw; }
        }
        /// <summary>
        /// Pairs whole mesh renderers without cutting meshes. Either every renderer has a side name
        /// on itself or on an ancestor below the source, or exactly two renderers share one mesh at
        /// different places. No skinned mesh may be present.
        /// </summary>
        private static PairedVisual TryNativePair(Transform source)
        {
            var meshes = new List<MeshRenderer>();
            var sides = new List<int>();
            bool allSidesNamed = true;
            foreach (var r in source.GetComponentsInChildren<MeshRenderer>(true))
            {
                var filter = r.GetComponent<MeshFilter>();
                if (!filter || !filter.sharedMesh) continue;
                meshes.Add(r);
                int side = -1;
                // The nearest named transform decides the side; the source itself is never
                // checked.
                for (var t=r.transform;t && t!=source;t=t.parent)
                    if ((side=PairSide(t.name)) >= 0) break;
                sides.Add(side);
                if (side < 0) allSidesNamed = false;
            }
            if (meshes.Count < 2) return null;
            if (!allSidesNamed)
            {
                // Without side names, only two renderers sharing one mesh at
                // distinct centres count as a pair.
                if (meshes.Count != 2) return null;
                if (meshes[0].GetComponent<MeshFilter>().sharedMesh != meshes[1].GetComponent<MeshFilter>().sharedMesh) return null;
                // Centres closer than 0.01 units are treated as one place and rejected.
                if ((meshes[0].bounds.center - meshes[1].bounds.center).sqrMagnitude < .0001f) return null;
                // The first renderer found becomes Right.
                sides[0]=0; sides[1]=1;
            }
            if (!sides.Contains(0) || !sides.Contains(1)) return null;
            // Any skinned renderer with a mesh defers to the island path, which bakes its pose.
            foreach (var r in source.GetComponentsInChildren<SkinnedMeshRenderer>(true)) if(r.sharedMesh) return null;
            var pair=new PairedVisual();
            try
            {
                pair.CreateRoots(source);
                for(int i=0;i<meshes.Count;i++)
                {
                    var r=meshes[i];
                    var go=new GameObject(r.name){layer=r.gameObject.layer};
                    go.transform.SetParent(sides[i]==0?pair.Right:pair.Left,false);
                    var mapped=ShaftShape.RelativeTo(r.transform,source);
                    go.transform.localPosition=mapped.GetColumn(3);
                    go.transform.localRotation=mapped.rotation;
                    go.transform.localScale=mapped.lossyScale;
                    // The original mesh is shared, not copied, and is not passed to Own, so
                    // Dispose does not destroy it.
                    go.AddComponent<MeshFilter>().sharedMesh=r.GetComponent<MeshFilter>().sharedMesh;
                    var nr=go.AddComponent<MeshRenderer>();
                    nr.sharedMaterials=r.sharedMaterials;
                    nr.shadowCastingMode=r.shadowCastingMode;
                    nr.receiveShadows=r.receiveShadows;
                    nr.enabled=r.enabled;
                }
                pair.Finish(source,meshes);
                return pair;
            }
            catch { pair.Dispose(); throw; }
        }
        private static int PairSide(string name)
        {
            // Separators are normalized before matching: Hand.R becomes hand_r and matches _r as
            // right, and AxeLeft becomes axeleft and matches as left.
            var n=(name??"").ToLowerInvariant().Replace("-","_").Replace(".","_").Replace(" ","_");
            if(n=="right"||n=="r"||n.EndsWith("_right")||n.EndsWith("_r")||n=="axeright") return 0;
            if(n=="left"||n=="l"||n.EndsWith("_left")||n.EndsWith("_l")||n=="axeleft") return 1;
            return -1;
        }
        struct Face { internal Renderer Renderer; internal Mesh Mesh; internal int Sub,A,B,C,Island; }
        internal void CreateRoots(Transform source) { Right=new GameObject("OctoPack_Paired_Right").transform; Right.SetParent(source,false); Left=new GameObject("OctoPack_Paired_Left").transform; Left.SetParent(source,false); }
        internal void Own(Mesh mesh) { meshes.Add(mesh); }
        internal void HideSource(Transform source) { foreach (var r in source.GetComponentsInChildren<Renderer>(true)) { hidden.Add(r); enabled.Add(r.enabled); r.enabled=false; } }
        void Finish(Transform source,IEnumerable<Renderer> originals)
        {
            // hidden and enabled are parallel lists, so Dispose can restore each renderer's own
            // prior state.
            foreach(var r in originals) { hidden.Add(r); enabled.Add(r.enabled); r.enabled=false;}
            var centers=new Vector3[2]; var counts=new int[2]; var roots=new[]{Right,Left};
            // Each side's centre is the mean world bounds centre of its new renderers; a side with
            // none keeps the world origin.
            for(int i=0;i<2;i++) foreach(var r in roots[i].GetComponentsInChildren<MeshRenderer>(true)) { centers[i]+=r.bounds.center; counts[i]++; }
            for(int i=0;i<2;i++) if(counts[i]>0) centers[i]/=counts[i];
            var candidates=new HashSet<Transform>();
            foreach(var r in source.GetComponentsInChildren<Renderer>(true)) if(!(r is MeshRenderer)&&!(r is SkinnedMeshRenderer)&&!r.transform.IsChildOf(Right)&&!r.transform.IsChildOf(Left)) candidates.Add(r.transform);
            foreach(var t in candidates)
            {
                bool nested=false;
                // Only the outermost candidate is moved; nested ones travel with their ancestor.
                for(var p=t.parent;p&&p!=source;p=p.parent) if(candidates.Contains(p)) { nested=true; break;}
                if(nested) continue;
                effects.Add(new EffectHome{Transform=t,Parent=t.parent,Position=t.localPosition,Rotation=t.localRotation,Scale=t.localScale});
                // The effect goes to the nearer side centre, with ties going to Right.
                // worldPositionStays set to true keeps it visually in place.
                int target=(t.position-centers[0]).sqrMagnitude<=(t.position-centers[1]).sqrMagnitude?0:1;
                t.SetParent(roots[target],true);
            }
        }
        struct EffectHome { internal Transform Transform, Parent; internal Vector3 Position, Scale; internal Quaternion Rotation; }
        private readonly List<Renderer> hidden=new List<Renderer>();
        private readonly List<bool> enabled=new List<bool>();
        private readonly List<Mesh> meshes=new List<Mesh>();
        private readonly List<EffectHome> effects=new List<EffectHome>();
        /// <summary>
        /// Gathers input elements in the order of indices, which drops unused vertices.
        /// </summary>
        private static T[] Copy<T>(T[] input,List<int> indices){ var output=new T[indices.Count]; for(int i=0;i<output.Length;i++) output[i]=input[indices[i]]; return output; }
        public void Dispose()
        {
            // Restores the parent and local pose only when both the effect and its former parent
            // still exist. This runs before the roots are destroyed, so the effects are not
            // destroyed with them.
            foreach (var e in effects) if (e.Transform && e.Parent) { e.Transform.SetParent(e.Parent,false); e.Transform.localPosition=e.Position; e.Transform.localRotation=e.Rotation; e.Transform.localScale=e.Scale; }
            effects.Clear();
            // Renderers destroyed in the meantime are skipped.
            for (int i = 0; i < hidden.Count; i++) if (hidden[i]) hidden[i].enabled = enabled[i];
            if (Left) UnityEngine.Object.Destroy(Left.gameObject);
            if (Right) UnityEngine.Object.Destroy(Right.gameObject);
            // Only meshes registered through Own are destroyed here.
            foreach (var m in meshes) if (m) UnityEngine.Object.Destroy(m);
        }
    }
}
