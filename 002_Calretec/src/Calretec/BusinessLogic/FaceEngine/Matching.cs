/*
 * Matches face embeddings against a shared HNSW vector index to assign new faces to people and to
 * group or merge person clusters. TryAssignFace and MergeFaceClusters take the same static lock,
 * so the two never run concurrently. Every face-to-face search goes through TryHnswSearch, which
 * reads a face's stored vector and queries its nearest neighbours. ClusterGetSimilarity and
 * GroupSimilarClusters turn those neighbours into votes counted per representative face, while
 * MergeFaceClusters builds a graph of unnamed people and merges it greedily by link cost. Database
 * access runs inside DBSessionRead/DBSessionWrite scopes, and index access inside
 * SearchIndexRead/SearchIndexWrite scopes.
 */
using GraphicProcessor;
using System;
using System.Collections.Generic;
using System.Linq;
using uCoreServices.Logger;
using uStorage;
using uStorage.Data;

namespace Calretec.BusinessLogic.FaceEngine
{
    public partial class Matching
    {
        /// <summary>
        /// Largest index distance at which FindMatchingPerson accepts a stored face as the same
        /// person; only a strictly smaller distance counts.
        /// </summary>
        static readonly float DISTANCE_UNIQUE_FACE = 0.45f;
        /// <summary>
        /// Shared by MergeFaceClusters and TryAssignFace, so a merge cannot move faces while a new
        /// face is being assigned, and vice versa.
        /// </summary>
        static readonly object executeLocker = new();
        const int RADIUS_PROBE = 3;

        /// <summary>
        /// Votes a candidate cluster needs: half of the searched faces rounded up, capped at
        /// RADIUS_PROBE. For n = 1, 2, 3, 4, 5, 10 it gives 1, 1, 2, 2, 3, 3; for n = 0 it gives 0.
        /// </summary>
        static int HnswProbe(int n) => Math.Min(RADIUS_PROBE, (n + 1) / 2);
        /// <summary>
        /// Scores how strongly each other cluster attracts this cluster's faces. The result maps a
        /// cluster to the share of searched faces whose neighbours fell into it, and only clusters
        /// reaching the HnswProbe vote count appear. An empty map comes back when no other cluster
        /// has usable faces.
        /// </summary>
        public static Dictionary<Person, double> ClusterGetSimilarity(Person cluster, List<Person> allClusters, HashSet<int> rejectedFaces, float clusterDistance)
        {
            var similarities = new Dictionary<Person, double>();
            var faceIdToCluster = new Dictionary<int, Person>();
            // Faces in rejectedFaces are left out of the lookup, so neighbours that hit them vote
            // for no cluster. A face listed in two other clusters maps to the one met last.
            foreach (var otherCluster in allClusters)
            {
                if (otherCluster == cluster) continue;
                foreach (var faceId in otherCluster.Faces.ToList())
                {
                    if (rejectedFaces.Contains(faceId)) continue;
                    faceIdToCluster[faceId] = otherCluster;
                }
            }
            if (faceIdToCluster.Count == 0) return similarities;

            List<int> clusterFaces;
            // The read session covers loading Face objects for the representative faces; the index
            // searches below take their own index lock instead.
            using (var session = new DBSessionRead(DB.DBInstance))
                clusterFaces = HnswProbeFacesOfCluster(cluster, probeK: 30);

            // Each search asks for the cluster's own face count plus 30 hits. The cluster's own
            // faces are absent from the lookup, so this leaves room for hits from elsewhere even
            // when its own faces are nearest.
            int probe = cluster.Faces.Count + 30;
            var votes = new Dictionary<Person, int>();
            int votedFaces = 0;
            foreach (var faceId in clusterFaces)
            {
                //compute distance from this cluster face to all index faces
                if (TryHnswSearch(faceId, probe, out var ids, out var distances))
                {
                    // Only faces that have a vector in the index count toward the denominator.
                    votedFaces++;
                    // A set, so one searched face gives a cluster at most one vote, however many
                    // of that cluster's faces are near.
                    var neighbours = new HashSet<Person>();
                    for (int j = 0; j < ids.Length; j++)
                        if (distances[j] < clusterDistance && faceIdToCluster.TryGetValue((int)ids[j], out var otherCluster))
                            neighbours.Add(otherCluster);
                    foreach (var n in neighbours) votes[n] = votes.GetValueOrDefault(n) + 1;
                }
            }

            // Example: 10 searched faces give a threshold of 3, and a cluster with 4 votes gets
            // similarity 4 / 10 = 0.4.
            int votedThreshold = HnswProbe(votedFaces);
            foreach (var (cand, count) in votes)
                if (count >= votedThreshold) similarities[cand] = (double)count / votedFaces;
            return similarities;
        }

        /// <summary>
        /// Группирует кластеры по совместным соседям через HNSW-граф
        /// </summary>
        public static List<List<Person>> GroupSimilarClusters(IReadOnlyList<Person> clusters, float distance)
        {
            // сперва отображение face->cluster
            var faceToCluster = new Dictionary<int, int>();
            // Maps each face id to its cluster index; a face id found in several clusters keeps
            // the last index.
            for (int i = 0; i < clusters.Count; i++)
                foreach (var fid in clusters[i].Faces.ToList())
                    faceToCluster[fid] = i;

            // for each cluster grab a few representative faces
            var clusterFaces = new List<int>[clusters.Count];
            // Five representative faces per cluster, picked inside a read session because the pick
            // loads Face objects.
            using (var session = new DBSessionRead(DB.DBInstance))
                for (int i = 0; i < clusters.Count; i++)
                    clusterFaces[i] = HnswProbeFacesOfCluster(clusters[i], 5);

            // union-find on cluster ids
            var parent = Enumerable.Range(0, clusters.Count).ToArray();
            // Find uses path halving: each step points a node at its grandparent, which keeps
            // later lookups short. Union hangs the first root under the second.
            static int Find(int x, ref int[] p) { while (p[x] != x) { p[x] = p[p[x]]; x = p[x]; } return x; }
            void Union(int a, int b) { a = Find(a, ref parent); b = Find(b, ref parent); if (a != b) parent[a] = b; }

            // for every cluster find its nearest neighbours from other clusters
            var neighbourCount = new Dictionary<int, int>[clusters.Count];
            var clusterFacesCount = new int[clusters.Count];
            // neighbourCount[ci][nc] counts how many of ci's searched faces had at least one face
            // of cluster nc within the distance; clusterFacesCount[ci] counts the searches that
            // actually ran.
            for (int ci = 0; ci < clusters.Count; ci++)
            {
                neighbourCount[ci] = new Dictionary<int, int>();
                int probe = clusters[ci].Faces.Count + 30;
                foreach (var fid in clusterFaces[ci])
                {
                    if (!TryHnswSearch(fid, probe, out var ids, out var distances)) continue;
                    clusterFacesCount[ci]++;

                    var neigbourClusters = new HashSet<int>();
                    for (int j = 0; j < ids.Length; j++)
                    {
                        // The last k in the row may be picked up by HNSW even if they are far off.
                        // we need cutting off by distance
                        if (distances[j] >= distance) continue;
                        // Hits outside the given clusters, and hits in ci itself including the
                        // query face, are skipped.
                        if (!faceToCluster.TryGetValue((int)ids[j], out var nc) || nc == ci) continue;
                        //Counts the number of faces in the ci cluster for each nc cluster.
                        neigbourClusters.Add(nc);
                    }
                    foreach (var nc in neigbourClusters) neighbourCount[ci][nc] = neighbourCount[ci].GetValueOrDefault(nc) + 1;
                }
            }

            // Two clusters join only when the link holds both ways: each must see the other from
            // at least HnswProbe of its own searched faces. Example: ci with 5 searched faces
            // needs 3 votes for nc, and nc with 2 searched faces needs 1 vote back.
            for (int ci = 0; ci < clusters.Count; ci++)
                foreach (var (nc, count) in neighbourCount[ci])
                    if (count >= HnswProbe(clusterFacesCount[ci])
                     && neighbourCount[nc].TryGetValue(ci, out var back) && back >= HnswProbe(clusterFacesCount[nc]))
                        Union(ci, nc);

            // collect groups
            var groups = new Dictionary<int, List<Person>>();
            // Every cluster lands in the group of its root, so clusters with no mutual link come
            // back as single-cluster groups.
            for (int i = 0; i < clusters.Count; i++)
            {
                var r = Find(i, ref parent);
                if (!groups.TryGetValue(r, out var list)) groups[r] = list = [];
                list.Add(clusters[i]);
            }

            return [.. groups.Values];
        }
        /// <summary>
        /// Picks up to probeK face ids of a cluster, largest PixelArea first and then by
        /// GetFaceWeight, skipping ids that do not load as a Face. It reads objects through the
        /// executor, so callers wrap it in a DBSessionRead.
        /// </summary>
        static List<int> HnswProbeFacesOfCluster(Person cluster, int probeK)
            => cluster.Faces.ToList().Select(id => DB.DBInstance.Executor.ObjectNullable(id) as Face)
                .Where(f => f != null) // не фейс 
                .OrderByDescending(f => f.PixelArea)
                .ThenByDescending(MathmaticsCommon.GetFaceWeight)
                .Take(probeK)
                .Select(f => f.ObjID)
                .ToList();

        // HNSW-поиск ближайших лиц к лицу `objId` (query = ряд в векторном хранилище)
        static bool TryHnswSearch(int objId, int probeK, out ulong[] ids, out float[] distances)
        {
            // Looks up the stored vector of objId and searches the index for its nearest entries
            // under a read lock. A return of 0 from Get means no vector, so the method reports
            // false with empty arrays. k is capped at the index size. The query vector is itself
            // in the index, so the face can come back among its own neighbours; callers drop hits
            // that resolve to the query's own cluster or person.
            using var index = DB.SearchIndexRead();
            if (DB.DBInstance.SearchIndex.Get((ulong)objId, out float[] query) == 0)
            {
                ids = [];
                distances = [];
                return false;
            }
            DB.DBInstance.SearchIndex.Search(query, (int)Math.Min((long)probeK, (long)DB.DBInstance.SearchIndex.Size()), out ids, out distances);
            return true;
        }

        /// <summary>
        /// A person can take part in automatic merging only when it exists, has no name, is of
        /// human type, is in the default state and owns at least one face.
        /// </summary>
        private static bool IsClusterCandidate(Person p1)
        {
            return (p1 != null
                       && string.IsNullOrEmpty(p1.Name)
                       && p1.FaceType == FaceType.Human
                       && p1.State == FaceState.Default
                       && p1.Faces.Count > 0);
        }

        /// <summary>
        /// Пытаемся скластерить - докинуть лица чтобы можно было склеить с какой нибудь ужэ существующей сущностью Person
        /// </summary>
        internal static int MergeFaceClusters(IReadOnlyCollection<int> faceIds, Func<bool> finishedQ)
        {
            // Merges unnamed people whose faces lie close together in the index and returns how
            // many people were folded into another. It builds a neighbour graph of people from the
            // given faces, loads embeddings into one node per person, greedily merges node pairs
            // while a merge scores below zero, then moves faces in a write session. finishedQ is
            // polled during graph building and before each merge step; when it returns true
            // nothing is written and 0 is returned.
            lock (executeLocker)
            {
                var faceDistances = new Dictionary<int, float[]>();
                var nodes = new List<ClusterNode>();
                var personCounts = new Dictionary<Person, int>();
                var adjacency = new List<HashSet<int>>();
                Dictionary<(int, int), double> linkCosts;
                bool[] active;

                using (new DBSessionRead(DB.DBInstance))
                {
                    var executor = DB.DBInstance.Executor;
                    foreach (int faceId in faceIds)
                    {
                        if (finishedQ()) return 0;
                        var person = PersonOfFace(faceId);
                        // Up to 64 neighbours per face; the loop stops at the first distance of
                        // 0.6 or more rather than skipping it, so it relies on results ordered by
                        // distance.
                        if (IsClusterCandidate(person) && TryHnswSearch(faceId, 64, out var ids, out var distances))
                            for (int i = 0; i < ids.Length && distances[i] < 0.6f; i++)
                            {
                                var neighbour = PersonOfFace((int)ids[i]);
                                if (neighbour != person && IsClusterCandidate(neighbour))
                                {
                                    // Nodes are created lazily, one per person, and edges are
                                    // stored in both directions.
                                    int a = NodeOf(person);
                                    int b = NodeOf(neighbour);
                                    adjacency[a].Add(b);
                                    adjacency[b].Add(a);
                                }
                            }
                    }

                    // Resolves a face id to its owning person, or null when either object does not
                    // load as the expected type.
                    Person PersonOfFace(int id) => executor.ObjectNullable(id) is Face face ? executor.ObjectNullable(face.PersonId) as Person : null;
                }

                // With fewer than two nodes there is no pair to merge.
                if (nodes.Count < 2) return 0;

                // Every face of every node gets its embedding added, not only the searched ones;
                // faces without a stored vector are skipped.
                foreach (var node in nodes)
                    foreach (int faceId in node.FaceIds())
                    {
                        var embedding = EmbeddingOf(faceId);
                        if (embedding != null)
                            node.AddEmbedding(embedding);
                    }

                linkCosts = new Dictionary<(int, int), double>();
                // Seeds the cost cache with one entry per graph edge, keyed with the smaller index
                // first.
                for (int i = 0; i < nodes.Count; i++)
                    foreach (int other in adjacency[i].Where(o => o > i))
                        LinkCost(i, other);

                active = Enumerable.Repeat(true, nodes.Count).ToArray();
                while (true)
                {
                    if (finishedQ()) return 0;
                    // best starts at score 0, so only pairs with a negative score can be chosen;
                    // the loop ends when none are left.
                    var best = (left: -1, right: -1, score: 0d);
                    foreach (var (key, cost) in linkCosts)
                    {
                        var (r, u) = key;
                        double pairs = (double)nodes[r].Size() * (double)nodes[u].Size();
                        if (active[r] && active[u] && pairs != 0d)
                        {
                            // cost / pairs is the cost per cross pair, compared against a
                            // threshold that grows with the pair count: 0.38 for 1 pair, 0.515 for
                            // 4, about 0.623 for 100. Example: two nodes of size 2 with cost 1.8
                            // give 0.45 - 0.515 = -0.065, a candidate. Among candidates the most
                            // negative wins.
                            double score = cost / pairs - (0.65f - 0.27f / Math.Sqrt(pairs));
                            // A candidate also needs no conflict between the nodes and a mean over
                            // all pairs of the merged node, from ClusterSimilarityOverride, of at
                            // most 0.58.
                            if (score < best.score && !nodes[r].ConflictsWith(nodes[u]) && ClusterSimilarityOverride(nodes[r], nodes[u], cost) <= 0.58f)
                                best = (r, u, score);
                        }
                    }
                    if (best.left < 0) break;

                    int left = best.left;
                    int right = best.right;
                    // Neighbours of the merged node are the active neighbours of either side.
                    var neighbours = adjacency[left].Union(adjacency[right]).Where(n => n != left && n != right && active[n]).ToList();
                    // The merged node's cost to each neighbour is the sum of the two old costs. It
                    // is computed here, before the cache entries are removed and before Merge
                    // changes left, so LinkCost still sees the unmerged nodes.
                    var mergedCosts = neighbours.ToDictionary(n => n, n => LinkCost(left, n) + LinkCost(right, n));
                    // Drops every cached cost touching either node; no entry for right may survive
                    // because right becomes inactive.
                    foreach (var key in linkCosts.Keys.Where(k => k.Item1 == left || k.Item2 == left || k.Item1 == right || k.Item2 == right).ToList())
                        linkCosts.Remove(key);
                    // right is folded into left and stays in the list marked inactive, and its
                    // neighbours are rewired to left with their new costs.
                    nodes[left].Merge(nodes[right]);
                    active[right] = false;
                    adjacency[left] = [.. neighbours];
                    adjacency[right] = [];
                    foreach (int n in neighbours)
                    {
                        adjacency[n].Remove(right);
                        adjacency[n].Add(left);
                        linkCosts[left < n ? (left, n) : (n, left)] = mergedCosts[n];
                    }
                }

                int result = 0;
                // Writes happen only here, after merging is over.
                using (new DBSessionWrite(DB.DBInstance))
                {
                    var executor = DB.DBInstance.Executor;
                    foreach (var node in nodes.Where((n, i) => active[i]))
                    {
                        // Persons that no longer load from the database are dropped; a node left
                        // with fewer than two persons moves nothing.
                        var persons = node.Persons().Where(p => executor.ObjectNullable(p.ObjID) is Person).ToList();
                        if (persons.Count < 2) continue;

                        // The person with most faces receives the others, ties going to the lower
                        // ObjID. Example: persons with 12, 12 and 3 faces merge into the 12-face
                        // one with the smaller ObjID.
                        var target = persons.OrderByDescending(p => p.Faces.Count).ThenBy(p => p.ObjID).First();
                        if (target.RejectedFaces == null)
                            target.RejectedFaces = [];
                        foreach (var person in persons.Where(p => p != target))
                        {
                            foreach (int faceId in person.Faces.ToList())
                            {
                                var face = executor.ObjectNullable(faceId) as Face;
                                // Faces that are missing or whose picture file is gone are logged
                                // and left where they are; the person still counts toward the
                                // result.
                                if (face is null || !executor.IsPictureFileExists(face.FileId))
                                    Logger.Append($"Лицо {faceId} не найдено или фотку удалили, перемещение лица(face) не выполнено");
                                else
                                    executor.Face_MoveFaceToPerson(target, face, (uStorage.Data.PictureFile)executor.Obj(face.FileId));
                            }
                            // Rejected faces of the absorbed person carry over to the target; a
                            // null set counts as empty.
                            target.RejectedFaces.UnionWith(person.RejectedFaces ?? new HashSet<int>());
                            result++;
                        }
                        executor.Faces_PersonEnsureCover(target, 0);
                    }
                }
                return result;

                int NodeOf(Person person)
                {
                    if (!personCounts.TryGetValue(person, out var index))
                    {
                        index = nodes.Count;
                        personCounts[person] = index;
                        nodes.Add(new ClusterNode(person));
                        adjacency.Add([]);
                    }
                    return index;
                }

                // Caches each lookup, storing misses as null, so a face is read from the index at
                // most once per call.
                float[] EmbeddingOf(int faceId)
                {
                    if (!faceDistances.TryGetValue(faceId, out var embedding))
                    {
                        using (DB.SearchIndexRead())
                            if (DB.DBInstance.SearchIndex.Get((ulong)faceId, out embedding) == 0)
                                embedding = null;
                        faceDistances[faceId] = embedding;
                    }
                    return embedding;
                }

                // Returns the cached cost for the unordered pair, computing DistanceSum between
                // the two nodes on a miss.
                double LinkCost(int x, int y)
                {
                    var key = x < y ? (x, y) : (y, x);
                    if (!linkCosts.TryGetValue(key, out var cost))
                        linkCosts[key] = cost = nodes[x].DistanceSum(nodes[y]);
                    return cost;
                }
            }
        }

        /// <summary>
        /// Averages over every pair in a merged node: n is the combined size, n(n-1)/2 the pair
        /// count, and the sum adds both nodes' SimilaritySum to the cross cost k. Example: sizes 2
        /// and 3 give 10 pairs; sums 0.4 and 1.2 with k = 3.0 give 4.6 / 10 = 0.46. With n below 2
        /// the denominator is 0 and 0 is returned.
        /// </summary>
        static double ClusterSimilarityOverride(ClusterNode a, ClusterNode b, double k)
        {
            double n = a.Size() + b.Size(), denom = n * (n - 1) / 2d;
            return denom == 0 ? 0d : (a.SimilaritySum() + b.SimilaritySum() + k) / denom;
        }

        /// <summary>
        /// Finds the person owning the nearest of the five closest stored faces, if its distance is
        /// below DISTANCE_UNIQUE_FACE. It returns null when no hit is close enough, the face or
        /// person does not load, or the person's face list lacks the face. On equal distances the
        /// earlier hit is kept.
        /// </summary>
        internal static Person FindMatchingPerson(PictureLayout faceBase)
        {
            using var uS = new DBSessionRead(DB.DBInstance);

            ulong[] ids;
            float[] distances;
            using (DB.SearchIndexRead())
                DB.DBInstance.SearchIndex.Search(faceBase.GetVectorAsNumericsMatrix(), 5, out ids, out distances);
            int best = -1; float bestDist = DISTANCE_UNIQUE_FACE;
            for (int i = 0; i < ids.Length; i++)
                if (distances[i] < bestDist)
                { best = i; bestDist = distances[i]; }

            if (best < 0) return null;
            var face = DB.DBInstance.Executor.ObjectNullable((int)ids[best]) as Face;
            var person = face is not null ? DB.DBInstance.Executor.ObjectNullable(face.PersonId) as Person : null;
            return person is not null && person.Faces.Contains(face.ObjID) ? person : null;

        }

        /// <summary>
        /// Returns the first face already stored for the file (non-zero FaceObjectId) whose centre
        /// lies within a third of its width from the given face's centre, or null. For SphereFace
        /// origin the centre is X plus half width and Y plus half height; other origins use X and Y
        /// as they stand. Example: W = 90 gives a radius of 30, and offsets 12 and 16 give a
        /// distance of 20, a match.
        /// </summary>
        public static MetaData_Face GetFacesIntersection(MetaData_Face face, PictureFile file)
        {
            foreach (var candidate in file.MetaDataArray.Faces.Where(f => f.FaceObjectId != 0))
            {
                float x = candidate.Origin != FaceOrigin.SphereFace ? candidate.X : candidate.X + candidate.W / 2f;
                float y = candidate.Origin != FaceOrigin.SphereFace ? candidate.Y : candidate.Y + candidate.H / 2f;
                float dx = x - (face.Origin != FaceOrigin.SphereFace ? face.X : face.X + face.W / 2f);
                float dy = y - (face.Origin != FaceOrigin.SphereFace ? face.Y : face.Y + face.H / 2f);
                if (Math.Sqrt(dx * dx + dy * dy) < candidate.W / 3f)
                    return candidate;
            }
            return null;
        }

        /// <summary>
        /// Убеждаемся в уникальности лица по расстоянию до всех известных, если получается то добавляем к ближайщей существующей персоне
        /// </summary>
        internal static bool TryAssignFace(PictureLayout face, MetaData_Face metaFace, PictureFile file, out Face faceBD)
        {
            // Runs under the same lock as MergeFaceClusters. Returns true only when a new person
            // was created for the face; faceBD receives the created or reused face record.
            lock (executeLocker)
                return PersonerFace_core(face, metaFace, file, out faceBD);
        }
        /// <summary>
        /// Decides from two lookups: persFace, the person of the nearest stored embedding, and
        /// personFace, the person of a face already stored at the same spot in the file. A stored
        /// face there whose person does not list it throws. The four combinations then create a
        /// person, add a face to the matched person, or reuse the stored face, and the vector goes
        /// into the index unless its id is already present.
        /// </summary>
        private static bool PersonerFace_core(PictureLayout face, MetaData_Face metaFace, PictureFile file, out Face faceBD)
        {
            Person createdPerson = null;
            faceBD = null;
            Face faceBD_Null = null;
            Person personFace = null;
            Person persFace = FindMatchingPerson(face);

            var intersectFace = GetFacesIntersection(metaFace, file);
            if (intersectFace != null)
            {
                using (new DBSessionRead(DB.DBInstance))
                {
                    var executor = DB.DBInstance.Executor;
                    faceBD_Null = (Face)executor.Obj(intersectFace.FaceObjectId);
                    personFace = executor.ObjectNullable(faceBD_Null.PersonId) as Person;
                    if (personFace != null && !personFace.Faces.Contains(faceBD_Null.ObjID))
                        personFace = null;
                }
                if (personFace == null)
                    throw new Exception("Ошибка: на одно лицо больше чем одна персона!");
            }

            // No stored face and no match: a new person and face are created, the only path that
            // returns true.
            if (personFace == null && persFace == null)
            {
                using (new DBSessionWrite(DB.DBInstance))
                {
                    //create person №Persons
                    DB.DBInstance.Executor.Face_CreatePerson(metaFace, file, FaceSource.Computer, out createdPerson, out faceBD);

                    using (DB.SearchIndexWrite())
                        if (!DB.DBInstance.SearchIndex.Contains((ulong)faceBD.ObjID))
                        {
                            DB.DBInstance.SearchIndex.Add((ulong)faceBD.ObjID, face.GetVectorAsNumericsMatrix());
                        }
                        else
                            Logger.Append($"!!!!!!!!!!! НЕ СОЗДАЛИ - ЕСТЬ В БАЗЕ {faceBD.ObjID}");
                }

                // PixelArea set here from the layout is the value HnswProbeFacesOfCluster sorts on
                // when picking representative faces.
                faceBD.DnnRecognized = true;

                faceBD.Points5 = face.GetPoints5();
                faceBD.Emotion = face.Rows;
                faceBD.Confidence = face.Scale;
                faceBD.Sharpness = face.Offset;
                faceBD.PixelArea = face.Length;
                return true;
            }

            // Matched person but no stored face: a new face is added to that person and the
            // person's name is copied to the metadata.
            if (personFace == null && persFace != null)
            {
                using (new DBSessionWrite(DB.DBInstance))
                {
                    faceBD = DB.DBInstance.Executor.Face_CreateNewFaceInPerson(metaFace, file, persFace, FaceSource.Computer);

                    using (DB.SearchIndexWrite())
                        if (!DB.DBInstance.SearchIndex.Contains((ulong)faceBD.ObjID))
                        {
                            DB.DBInstance.SearchIndex.Add((ulong)faceBD.ObjID, face.GetVectorAsNumericsMatrix());
                        }
                        else
                            Logger.Append($"!!!!!!!!!!! НЕ СОЗДАЛИ - ЕСТЬ В БАЗЕ {faceBD.ObjID}");
                }

                metaFace.Name = persFace.Name;
                faceBD.Emotion = face.Rows;
                faceBD.Points5 = face.GetPoints5();
                faceBD.Confidence = face.Scale;
                faceBD.Sharpness = face.Offset;
                faceBD.PixelArea = face.Length;
            }
            else if (personFace != null && persFace == null)
            {
                // Stored face but no match: the existing face is reused, its vector is indexed if
                // missing, and the metadata face gets the new Emotion value as a byte.
                using (new DBSessionWrite(DB.DBInstance))
                using (DB.SearchIndexWrite())
                    if (!DB.DBInstance.SearchIndex.Contains((ulong)faceBD_Null.ObjID))
                    {
                        DB.DBInstance.SearchIndex.Add((ulong)faceBD_Null.ObjID, face.GetVectorAsNumericsMatrix());
                    }
                    else
                        Logger.Append($"!!!!!!!!!!! НЕ СОЗДАЛИ - ЕСТЬ В БАЗЕ {faceBD_Null.ObjID}");


                faceBD_Null.Points5 = face.GetPoints5();
                faceBD_Null.Emotion = face.Rows;
                faceBD_Null.Confidence = face.Scale;
                faceBD_Null.Sharpness = face.Offset;
                faceBD_Null.PixelArea = face.Length;
                intersectFace.Emotion = (byte)face.Rows;
                faceBD = faceBD_Null;
            }
            else if (personFace != null && persFace != null)
            {
                // Both found: the stored face is reused exactly as in the previous case.
                using (new DBSessionWrite(DB.DBInstance))
                using (DB.SearchIndexWrite())
                    if (!DB.DBInstance.SearchIndex.Contains((ulong)faceBD_Null.ObjID))
                    {
                        DB.DBInstance.SearchIndex.Add((ulong)faceBD_Null.ObjID, face.GetVectorAsNumericsMatrix());
                    }
                    else
                        Logger.Append($"!!!!!!!!!!! НЕ СОЗДАЛИ - ЕСТЬ В БАЗЕ {faceBD_Null.ObjID}");


                faceBD_Null.Points5 = face.GetPoints5();
                faceBD_Null.Emotion = face.Rows;
                faceBD_Null.Confidence = face.Scale;
                faceBD_Null.Sharpness = face.Offset;
                faceBD_Null.PixelArea = face.Length;
                intersectFace.Emotion = (byte)face.Rows;
                faceBD = faceBD_Null;

                // When the match is a different, unnamed person, all its faces move to the stored
                // face's person; faces whose picture file is gone are logged and skipped. A named
                // matched person is left untouched.
                if (persFace.ObjID != personFace.ObjID && string.IsNullOrEmpty(persFace.Name))
                {
                    using var DBSession_ = new DBSessionWrite(DB.DBInstance);
                    //перемещение лиц из найденного дефолтного (без имени) клеуртера в новый найденный с именем
                    foreach (var id in persFace.Faces.ToList())
                    {
                        var faceOfFaces = (Face)DB.DBInstance.Executor.ObjFace(id);
                        if (!DB.DBInstance.Executor.IsPictureFileExists(faceOfFaces.FileId))
                        {
                            Logger.Append($"!!!Обнаружена ошибка: Фотку удалили: faceId:{id} FileId:{faceOfFaces.FileId}, перемещение лица(face) не выполнено:");
                            continue;
                        }

                        DB.DBInstance.Executor.Face_MoveFaceToPerson(personFace, faceOfFaces, (uStorage.Data.PictureFile)DB.DBInstance.Executor.Obj(faceOfFaces.FileId));
                    }
                }
            }
            // Every path except new-person creation returns false.
            return false;
        }

        private sealed partial class ClusterNode
        {
            /// <summary>
            /// One merge node: the people folded into it, their faces both as an ordered list and
            /// as a set, and their rejected faces.
            /// </summary>
            private int embeddingCount;
            private double[] embeddingSum;
            private readonly List<Person> persons = [];
            private readonly List<int> faceIds = [];
            private readonly HashSet<int> faceSet = [];
            private readonly HashSet<int> rejectedFaces = [];

            /// <summary>
            /// Seeds the node with a single person; a null RejectedFaces counts as empty.
            /// </summary>
            public ClusterNode(Person person)
            {
                Persons().Add(person);
                FaceIds().AddRange(person.Faces);
                FaceSet().UnionWith(person.Faces);
                RejectedFaces().UnionWith(person.RejectedFaces ?? new HashSet<int>());
            }
        }
    }
}
