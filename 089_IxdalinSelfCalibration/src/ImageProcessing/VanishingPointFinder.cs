/*
 * Turns the line groups of a LineGrouping processor into vanishing points on every frame, steadies
 * them over time by clustering, and picks the triple that OrthoTriangle scores best. ProcessFrame
 * first applies pending reset flags, then rebuilds vanishingPoints_ from the sorted line groups.
 * It scores every triple of them through CheckOrthogoTriangle and feeds the points returned by
 * GetBestVanishingPoints into an age-tracked cluster list. The surviving clusters replace
 * vanishingPoints_ with confidence-weighted points, the triangles are scored again, and an
 * optional overlay draws clusters and the chosen triple. In manual mode, line groups and clusters
 * are bypassed, and OnMouseAction lets the user drag existing points while Ctrl is held.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Ixdalin.SelfCalibration.Utilities;

namespace Ixdalin.SelfCalibration.ImageProcessing
{
    #region Vanishing point processor

    /// <summary>
    /// vanishingPoints_ is the shared result list: ProcessFrame rewrites it, GetBestVanishingPoints
    /// and DebugDraw read it, the VanishingPoints property hands out clones of it, and
    /// OnMouseAction edits its entries in place.
    /// </summary>
    class VanishingPointFinder : FrameProcessor
    {
        internal override string Name
        {
            get 
            { 
                return "Vanishing Point Localizer";
            }
        }


        /// <summary>
        /// Stores the first LineGrouping in the array, or null when there is none; with null,
        /// ProcessFrame no longer rebuilds points from line groups and only works on the list it
        /// already holds.
        /// </summary>
        internal override void Connect(FrameProcessor[] processors)
        {
            lineGrouping_ = null;
            foreach (FrameProcessor processor in processors)
            {
                if (processor is LineGrouping)
                {
                    lineGrouping_ = (processor as LineGrouping);
                    break;
                }
            }
        }

        /// <summary>
        /// Minimum radius [of a cluster].
        /// If the distance between two cluster centers is smaller twice as large, the two clusters are merged into a single one.
        /// </summary>
        public float MinimumClusterDistance
        {
            // Backed by minClusterRadius_; Cluster.CheckPoint accepts a point closer than twice
            // this value to a cluster median, so the default 20 gives a gate of 40.
            get { return minClusterRadius_; }
            set { minClusterRadius_ = value; }
        }

        public bool EnableOverlay
        {
            get { return drawOverlay_; }
            set { drawOverlay_ = value; }
        }

        /// <summary>
        /// Inverted view of useManualVp_: setting false enters manual mode, in which ProcessFrame
        /// neither rebuilds points from line groups nor clusters them, and Ctrl-drag in
        /// OnMouseAction can move points.
        /// </summary>
        public bool UpdateVanishingPoints
        {
            get { return !useManualVp_; }
            set { useManualVp_ = !value; }
        }
        
        public bool EnableClustering
        {
            get { return enableClustering_; }
            set { enableClustering_ = value; }
        }

        /// <summary>
        /// When false, clusters are neither fed new points nor aged, but ProcessFrame still turns
        /// the existing clusters into vanishing points on each frame.
        /// </summary>
        public bool BuildCluster
        {
            get { return updateClusters_; }
            set { updateClusters_ = value; }
        }

        public double ClusterGroupingThreshold
        {
            get { return clusterGroupThreshold_; }
            set { clusterGroupThreshold_ = value; }
        }

        /// <summary>
        /// Clusters whose age reaches this value are dropped; zero or less drops every cluster,
        /// because a fresh cluster has age 0 and ageing is skipped when the threshold is not
        /// positive.
        /// </summary>
        public int ClusterAgeThreshold
        {
            get { return clusterAgeThreshold_; }
            set { clusterAgeThreshold_ = value; }
        }

        /// <summary>
        /// Caps how many line groups, in their sorted order, become vanishing points per frame; the
        /// count is checked after each add, so at least one point is taken whenever groups exist,
        /// and the default 6 gives up to 20 triangles.
        /// </summary>
        public int MaxNumberOfInputVanishingPoints
        {
            get { return thresholdBestVpByNumberOfInliers_; }
            set { thresholdBestVpByNumberOfInliers_ = value; }
        }

        /// <summary>
        /// Passed to each new VanishingPoint built from a line group, where a covariance condition
        /// number below this value marks the point infinite.
        /// </summary>
        public double InfinityThreshold
        {
            get { return infinityThreshold_;  }
            set { infinityThreshold_ = value; }
        }


        /// <summary>
        /// The getter returns a new list of clones, so callers can reorder or edit it without
        /// touching vanishingPoints_; the setter clears on null but otherwise adopts the caller's
        /// list object itself, so later changes by the caller act on this finder.
        /// </summary>
        internal List<VanishingPoint> VanishingPoints
        {
            get 
            { 
                List<VanishingPoint> result = new List<VanishingPoint>();
                
                foreach (VanishingPoint vp in vanishingPoints_)
                    result.Add((VanishingPoint)vp.Clone());
                
                return result;
            }
            set
            {
                if (value == null)
                    vanishingPoints_.Clear();
                else
                    vanishingPoints_ = value;
            }
        }



        /// <summary>
        /// For internal use: no user-contact
        /// </summary>
        internal VanishingPointFinder()
        {
            // Only vanishingPoints_ is created here; the other lists and settings come from field
            // initializers.
            this.vanishingPoints_ = new List<VanishingPoint>();
        }

        /// <summary>
        /// Enables the CheckCentralLine path in CheckOrthogoTriangle, which lets triples with
        /// exactly two finite points form a triangle.
        /// </summary>
        internal void SetSquarePixelCamera(bool value)
        {
            isSquarePixelCamera_ = value;
        }

        /// <summary>
        /// The image is used only for its size, whose half gives imageCenter_ for the central-line
        /// test. The step order matters: resets run first, then points are rebuilt, scored into
        /// triangles, fed into clusters, replaced by cluster results and scored again, so
        /// GetBestVanishingPoints and the overlay see this frame's triangles.
        /// </summary>
        internal override void ProcessFrame(ref Bitmap image, System.Drawing.Graphics overlay)
        {
            imageCenter_ = new PointD(image.Width / 2.0, image.Height / 2.0);
            // Reset and ClearVanishingPoints only set volatile flags; the actual clearing happens
            // here at the start of the next frame, so clusters_ and resultOrder_ change only
            // during frame processing.
            if (this.triggerReset_)
            {
                clusters_.Clear();
                resultOrder_ = 0;
                this.triggerReset_ = false;
            }

            // While this flag is pending, GetBestVanishingPoints also ignores the triangle result
            // and falls back to list order.
            if (this.triggerClearVps_)
            {
                vanishingPoints_.Clear();
                resultOrder_ = 0;
                this.triggerClearVps_ = false;

            }

            if ((lineGrouping_ != null) && (!useManualVp_))
            {
                // The ResultSet ordering decides which groups come first, and the loop keeps only
                // the leading entries up to thresholdBestVpByNumberOfInliers_.
                List<LineGrouping.ResultSet> lines = lineGrouping_.Results;
                lines.Sort();

                // add vanishing points
                vanishingPoints_.Clear();
                foreach (LineGrouping.ResultSet resultSet in lines)
                {
                    vanishingPoints_.Add(new VanishingPoint(resultSet, infinityThreshold_));
                    if (vanishingPoints_.Count >= thresholdBestVpByNumberOfInliers_)
                        break;
                }
            }

            // Scores all triples of the fresh points, so that GetBestVanishingPoints below can
            // pick from this frame's triangles.
            CheckOrthogoTriangle();

            double chi_square = 5.99f;   // since the covariance matrix is 2x2 the chi square value with 2 degrees of freedom is used

            if (enableClustering_ && !useManualVp_)
            {
                if (updateClusters_)
                {
                    // get /push Vanishing Point
                    VanishingPoint[] finite;
                    VanishingPoint[] infinite;
                    // GetBestVanishingPoints returns 3 for a valid triangle, -2 or -3 for the
                    // list-order fallback, and 0 when there are fewer than two points, so
                    // resultOrder_ is a running tally: two triangle frames followed by three
                    // three-point fallback frames give 6 - 9 = -3, which later triggers the
                    // two-point reduction.
                    resultOrder_ += GetBestVanishingPoints(out finite, out infinite, false);

                    // add finite to clusters
                    float radius = minClusterRadius_;
                    // finite and infinite are null when GetBestVanishingPoints returned 0. Each
                    // point is credited to the cluster that receives it as a finite or infinite
                    // hit, and the majority later sets the cluster point's isInfinite_ flag.
                    if (finite != null)
                    {
                        foreach (VanishingPoint point in finite)
                        {
                            Cluster cluster = AddToCluster(point, radius, chi_square);

                            // update cluster
                            if (cluster != null)
                                cluster.fin_++;
                        }
                    }

                    // add infinite
                    if (infinite != null)
                    {
                        foreach (VanishingPoint point in infinite)
                        {
                            Cluster cluster = AddToCluster(point, radius, chi_square);

                            // update cluster
                            if (cluster != null)
                                cluster.inf_++;
                        }
                    }
                }

                // sum number of points (all clusters) for weighting
                float sum_all = 0;
                // The total includes clusters that are about to be dropped for age, so the
                // confidences of the surviving clusters can add up to less than 1.
                foreach (Cluster cl in clusters_)
                    sum_all += cl.GetNumPoints();


                // find n best cluster
                vanishingPoints_.Clear();
                // The index advances only when a cluster is kept, because RemoveAt shifts the next
                // cluster into slot i; a removed cluster is still aged below, but the list no
                // longer references it.
                for (int i = 0; i < clusters_.Count; )
                {
                    Cluster cluster = clusters_[i];
                    if (cluster.age_ < clusterAgeThreshold_)
                    {
                        // Clusters are removed once their age reaches the threshold, so the weight
                        // never drops far: with the default 35, age 34 gives 1 - 34/1225 ≈ 0.972.
                        double weight = 1.0;
                        
                        // weight - 1.0 for age zero, decays linear down to 0.0 for age = clusterAgeThreshold^2 
                        if (clusterAgeThreshold_ > 0)
                            weight = 1.0 - ((double)cluster.age_ / (clusterAgeThreshold_ * clusterAgeThreshold_));

                        // Confidence is the cluster's share of all points times the age weight: a
                        // 12-point cluster among 48 points at age 0 gets 0.25. It is stored as
                        // nInliers_, so sorting ranks clusters by it.
                        double conf = (cluster.GetNumPoints() / sum_all) * weight;

                        // The new point takes the cluster's covariance_ as its position and
                        // spread, and is marked infinite when more infinite than finite detections
                        // fed the cluster.
                        VanishingPoint vp = new VanishingPoint(cluster.covariance_, conf, (cluster.inf_ > cluster.fin_));
                        vanishingPoints_.Add(vp);
                        i++;
                    }
                    else
                    {
                        clusters_.RemoveAt(i);
                    }

                    // update cluster age
                    if (updateClusters_)
                    {
                        // Ageing comes after the age has been used above, so a cluster fed in this
                        // frame (AddPoint reset it to 0) is weighted at age 0 and then moves to 1.
                        if (clusterAgeThreshold_ > 0)
                            cluster.age_++;
                    }
                }

                

                // A negative tally means fallback frames outweighed triangle frames. The list is
                // then cut to two points, after sorting by confidence in descending order through
                // VanishingPoint.CompareTo.
                if (resultOrder_ < 0)
                {
                    vanishingPoints_.Sort();
                    int num = vanishingPoints_.Count;
                    if (num > 2)
                    {
                        VanishingPoint best = vanishingPoints_[0];
                        VanishingPoint sec = null;
                        int i = 1;
                        PointD ori = best.point_;
                        double oldDist = 0;
                        // Walks the lower-ranked finite points and keeps the last one whose
                        // distance from the best point has not dropped, stopping at the first
                        // drop: distances 50, 120, 80 pick the point at 120. Infinite points are
                        // skipped and leave oldDist unchanged.
                        for (; i < num; i++)
                        {
                            if (!vanishingPoints_[i].isInfinite_)
                            {
                                double dist = ori.Distance(vanishingPoints_[i].point_);
                                if (dist < oldDist)
                                    break;

                                oldDist = dist;
                                sec = vanishingPoints_[i];
                            }
                        }

                        // When no finite candidate follows the best point, the two highest-ranked
                        // points are kept instead; num > 2 ensures RemoveRange removes at least
                        // one entry.
                        if (sec != null)
                        {
                            vanishingPoints_.Clear();
                            vanishingPoints_.Add(best);
                            vanishingPoints_.Add(sec);
                        }
                        else
                        {
                            int count = vanishingPoints_.Count - 2;
                            vanishingPoints_.RemoveRange(2, count);
                        }
                    }
                }
                // Scores the triangles again on the cluster-based points, so
                // GetBestVanishingPoints and DebugDraw reflect the clustered result.
                CheckOrthogoTriangle();
            }

            // draw overlay
            if (drawOverlay_)
            {
                // Each cluster fades with its age inside DrawEllipsis; DebugDraw then reads the
                // best triple from the current triangles.
                foreach (Cluster cluster in clusters_)
                {
                    cluster.DrawEllipsis(overlay, chi_square);
                }
                DebugDraw(overlay);                
            }
        }
            
        /// <summary>
        /// Tests the point against every cluster; it is added only to the first match, but every
        /// match is collected, and several matches are merged into the first, so the point bridges
        /// them. With no match, a new single-point cluster is created. The returned cluster is the
        /// one now holding the point, which the caller credits with a finite or infinite hit.
        /// </summary>
        private Cluster AddToCluster(VanishingPoint point, float radius, double chi_square)
        {
            Cluster ret = null;
            List<Cluster> intersections = new List<Cluster>();

            foreach (Cluster cluster in clusters_)
            {
                if (cluster.CheckPoint(point, radius, chi_square, clusterGroupThreshold_))
                {
                    // add the point once
                    if (ret == null)
                        cluster.AddPoint(point);

                    intersections.Add(cluster);
                    ret = cluster;
                }
            }

            // create new
            if (intersections.Count == 0)
            {
                Cluster cluster = new Cluster();
                cluster.AddPoint(point);
                clusters_.Add(cluster);
                ret = cluster;
            }
            else if (intersections.Count > 1)
            {
                // merge clusters
                int num = intersections.Count;
                // Each extra match is folded into the first and removed from clusters_; the
                // removal changes clusters_ while this loop walks intersections.
                for (int i = 1; i < num; i++)
                {
                    intersections[0].MergeCluster(intersections[i]);
                    clusters_.Remove(intersections[i]);
                }
                ret = intersections[0];
            }

            return ret;
        }


        #region cluster
        /// <summary>
        /// Holds the raw points of one group of detections and a CovarianceMatrix refitted from
        /// them on each change, whose median is the cluster position. inf_ and fin_ count hits by
        /// kind, and age_ counts frames since the last AddPoint.
        /// </summary>
        class Cluster
        {
            private List<PointD> points_ = new List<PointD>();
            /// <summary>
            /// Incremented for each point appended by AddPoint or MergeCluster, so it follows
            /// points_.Count.
            /// </summary>
            private int n_ = 0;
            internal int inf_ = 0;
            internal int fin_ = 0;
            internal int age_ = 0;
            internal CovarianceMatrix covariance_;

            /// <summary>
            /// Twice the gate radius from the latest CheckPoint call; it is used only for drawing
            /// the circle.
            /// </summary>
            private double radius_;

            internal Cluster()
            {
            }

            internal double GetTrace()
            {
                return covariance_.GetTrace();
            }

            internal int GetNumPoints()
            {
                return n_;
            }

            internal PointD GetCenter()
            {
                return covariance_.Median;
            }

            /// <summary>
            /// Appends every point of c without a duplicate check, refits the covariance and adds
            /// c's hit counts; age_ stays as this cluster's own, and the caller then removes c from
            /// the list.
            /// </summary>
            internal void MergeCluster(Cluster c)
            {
                foreach (PointD p in c.points_)
                {
                    points_.Add(p);
                    n_++;
                }
                covariance_.Update(points_);

                // update
                inf_ += c.inf_;
                fin_ += c.fin_;
            }

            /// <summary>
            /// A point equal to one already present is not appended again, but the age still
            /// resets, so a repeated detection keeps the cluster alive without weighting it more.
            /// </summary>
            internal void AddPoint(VanishingPoint p)
            {
                // update -- only the first time the point is added
                if (!points_.Contains(p.point_))
                {
                    n_++;
                    points_.Add(p.point_);
                    covariance_.Update(points_);
                }
                age_ = 0;
            }

            /// <summary>
            /// Accepts the point on the first of three tests that passes: Euclidean distance to the
            /// median below twice radius, then the covariance's Mahalanobis gate with chi_square,
            /// then the combined confidence test. An empty cluster accepts any point.
            /// </summary>
            internal bool CheckPoint(VanishingPoint p, double radius, double chi_square, double clusterThres)
            {
                // no point to intersect with
                if (points_.Count == 0)
                    return true;

                PointD p1 = p.point_;

                // simple distance
                radius_ = 2.0 * radius;
                double dx = p1.X - covariance_.MedianX;
                double dy = p1.Y - covariance_.MedianY;
                if (Math.Sqrt(dx * dx + dy * dy) < 2.0 * radius)
                    return true;

                // mahalonobis distance
                double dist;
                if (CheckMahalanobisDistance(p1, chi_square, out dist))
                    return true;

                // vanishing point confidence
                if (CheckVanishingPointConfidence(p, chi_square, clusterThres))
                    return true;

                

                return false;
            }

            /// <summary>
            /// Runs only when threshold is positive and both covariances are valid and tight (point
            /// condition number and cluster trace below threshold, default 1000). The cluster
            /// median must pass the point's own Mahalanobis gate, and the refit with the point
            /// added must stay below both limits. The point is appended for the refit and then
            /// removed by its index n, so points_ ends as it started.
            /// </summary>
            private bool CheckVanishingPointConfidence(VanishingPoint p, double chi_square, double threshold)
            {
                if ((threshold > 0) && (covariance_.IsValid()) && (p.covariance_.IsValid()) && (p.covariance_.GetConditionNumber() < threshold) && (covariance_.GetTrace() < threshold))
                {
                    // simple distance
                    double dist;
                    bool ret = p.covariance_.GetMahalanobisDistance(covariance_.MedianX, covariance_.MedianY, chi_square, out dist);

                    if (ret)
                    {
                        // compute new covariance/variance
                        int n = points_.Count;
                        points_.Add(p.point_);
                        CovarianceMatrix cov = covariance_;
                        cov.Update(points_);

                        // remove last point
                        points_.RemoveAt(n);

                        if ((cov.GetConditionNumber() < threshold) && (cov.GetTrace() < threshold))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }

            internal bool CheckMahalanobisDistance(PointD p, double chi_square, out double dist)
            {
                return covariance_.GetMahalanobisDistance(p.X, p.Y, chi_square, out dist);
            }

            /// <summary>
            /// Alpha falls by 10 per frame of age: age 5 gives 205, and from age 26 the value is
            /// negative and nothing is drawn. Dark red marks clusters with mostly infinite hits;
            /// olive green marks mostly finite ones.
            /// </summary>
            internal void DrawEllipsis(Graphics overlay, double chi_square)
            {
                int alpha = 0xFF - (age_ * 10);
                if (alpha > 0)
                {
                    Pen pen = new Pen(System.Drawing.Color.FromArgb(alpha, (inf_ > fin_) ? System.Drawing.Color.DarkRed : System.Drawing.Color.DarkOliveGreen));
                    DrawEllipsis(pen, overlay, chi_square);
                }
            }

            /// <summary>
            /// Marks the median with a 6x6 square, joins 16 sampled ellipse points with 15 segments
            /// when the covariance is valid, and draws the gate circle of diameter radius_ centred
            /// on the median.
            /// </summary>
            internal void DrawEllipsis(Pen pen, Graphics overlay, double chi_square)
            {
                overlay.FillRectangle(System.Drawing.Brushes.Beige, (float)covariance_.MedianX - 3.0f, (float)covariance_.MedianY - 3.0f, 6.0f, 6.0f);
                if (covariance_.IsValid())
                {
                    int num = 16;
                    PointF[] points = new PointF[num];
                    covariance_.GetEllipsis(num, points);
                    for (int i = 1; i < num; i++)
                    {
                        overlay.DrawLine(pen, points[i].X, points[i].Y, points[i - 1].X, points[i - 1].Y);
                    }
                }

                double val = covariance_.GetConditionNumber();
                PointF center = (PointF)covariance_.Median;
                float half = (float)(radius_ * 0.5f);
                overlay.DrawEllipse(pen, center.X - half, center.Y - half, (float)(radius_), (float)(radius_));
            }
        }
        #endregion

        #region vanishing point
        /// <summary>
        /// Position and uncertainty live together in covariance_, whose median is the point.
        /// nInliers_ is the ranking score: the line share for points from line groups, and the
        /// cluster confidence for clustered points.
        /// </summary>
        internal class VanishingPoint : ICloneable, IComparable<VanishingPoint>
        {
            internal bool isInfinite_;
            internal double nInliers_;

            /// <summary>
            /// The setter re-initialises the covariance at the new position while keeping both
            /// variances and the covariance term, so a dragged point keeps its spread.
            /// </summary>
            internal PointD point_
            {
                get
                {
                    return covariance_.Median;
                }
                set
                {
                    covariance_.Init(value.X, value.Y, covariance_.VarianceX, covariance_.VarianceY, covariance_.Covariance);
                }
            }

            internal CovarianceMatrix covariance_;

            /// <summary>
            /// A group with an invalid covariance, or with a condition number below
            /// infinityThreshold (default 0.0001), is marked infinite. nInliers_ is the group's
            /// share of all lines: 30 of 120 lines gives 0.25.
            /// </summary>
            internal VanishingPoint(LineGrouping.ResultSet uj, double infinityThreshold)
            {
                this.covariance_ = uj.covar;
                if (covariance_.IsValid())
                {
                    double cond = covariance_.GetConditionNumber();
                    this.isInfinite_ = cond < infinityThreshold;
                }
                else
                {
                    isInfinite_ = true;
                }
                nInliers_ = (double)uj.lines.Count / (double)uj.ttlNumLines_;
            }

            internal VanishingPoint(CovarianceMatrix covariance, double inliers, bool isInfinite)
            {
                isInfinite_ = isInfinite;
                nInliers_ = inliers;
                covariance_ = covariance;
            }

            #region ICloneable Member

            /// <summary>
            /// Builds a new object from the three field values through the second constructor.
            /// </summary>
            public object Clone()
            {
                return new VanishingPoint(this.covariance_, this.nInliers_, this.isInfinite_);
            }

            #endregion

            #region IComparer<VanishingPoint> Member

            /// <summary>
            /// Compares other against this, so List.Sort puts higher nInliers_ first: scores 0.1
            /// and 0.4 sort as 0.4, 0.1.
            /// </summary>
            public int CompareTo(VanishingPoint other)
            {
                if (this == other)                  // same object
                    return 0;
                else
                {
                    double a = other.nInliers_;
                    double b = this.nInliers_;
                    return a.CompareTo(b);
                }
            }

            #endregion

        }
        #endregion


        #region ortho triangle
        /// <summary>
        /// Scores one triple of vanishing points, kept split into finite_ and inFinite_ in argument
        /// order. CheckOrthoTriangleAngles (three finite points) or CheckCentralLine (two finite
        /// points) sets anglesOk_ and error_, where error_ is a right-angle closeness score in
        /// which higher is better.
        /// </summary>
        class OrthoTriangle : IComparable<OrthoTriangle>
        {
            private double error_;
            private bool anglesOk_;
            private int numFinite_;

            private double angleA_;
            private double inliers_;

            internal VanishingPoint[] finite_;
            internal VanishingPoint[] inFinite_;

            internal OrthoTriangle(VanishingPoint a_, VanishingPoint b_, VanishingPoint c_)
            {
                anglesOk_ = false;
                numFinite_ = 0;
                if (!a_.isInfinite_)
                    numFinite_++;
                if (!b_.isInfinite_)
                    numFinite_++;
                if (!c_.isInfinite_)
                    numFinite_++;

                // The two array sizes add up to three, and each point lands in exactly one array.
                finite_ = new VanishingPoint[numFinite_];
                inFinite_ = new VanishingPoint[3 - numFinite_];

                int y = 0, z = 0;
                if (a_.isInfinite_)
                    inFinite_[z++] = a_;
                else
                    finite_[y++] = a_;

                if (b_.isInfinite_)
                    inFinite_[z++] = b_;
                else
                    finite_[y++] = b_;

                if (c_.isInfinite_)
                    inFinite_[z++] = c_;
                else
                    finite_[y++] = c_;

                

                inliers_ = a_.nInliers_ + b_.nInliers_ + c_.nInliers_;
            }

            #region IComparer<OrthoTriangle> Member

            /// <summary>
            /// Triangles with anglesOk_ set sort first; among those, a higher inliers_ + error_
            /// comes first, so 0.9 + 0.8 ranks before 1.0 + 0.5. Two triangles that both fail
            /// compare equal, so their order after sorting is not fixed.
            /// </summary>
            public int CompareTo(OrthoTriangle other)
            {
                if (other == this)
                    return 0;

                int ret = other.anglesOk_.CompareTo(this.anglesOk_);
                if (ret == 0)
                {
                    if (anglesOk_)
                    {
                        double other_ = other.inliers_ + 1.0 * other.error_;
                        double this_ = this.inliers_ + 1.0 * this.error_;
                        ret = (other_ == this_) ? 0 : (other_ < this_) ? -1 : 1;
                    }
                }
                return ret;
            }

            #endregion

            internal bool IsValid()
            {
                return anglesOk_;
            }

            /// <summary>
            /// Each of the three points votes +1 for a smaller X (or Y) than the centre and -1
            /// otherwise, so a sum beyond ±2 means all three lie on the same side; in that case
            /// error_ is scaled by 0.4. It returns true in every case.
            /// </summary>
            internal bool CheckCenter(PointD imgCenter)
            {
                int x = 0, y = 0;
                foreach (VanishingPoint vp in finite_)
                {
                    if (vp.point_.X < imgCenter.X)
                        x++;
                    else
                        x--;
                    if (vp.point_.Y < imgCenter.Y)
                        y++;
                    else
                        y--;
                }

                foreach (VanishingPoint vp in inFinite_)
                {
                    if (vp.point_.X < imgCenter.X)
                        x++;
                    else
                        x--;
                    if (vp.point_.Y < imgCenter.Y)
                        y++;
                    else
                        y--;
                }

                if ((Math.Abs(x) > 2) || (Math.Abs(y) > 2))
                    error_ *= 0.4;

                return true;
            }

         

            /// <summary>
            /// The angles at i and j come from dot products of the edge vectors, and the third
            /// comes from the angle sum. The score is 1 minus the mean deviation from a right
            /// angle, in units of pi: an equilateral triangle deviates by pi/6 three times, giving
            /// 1 - (pi/2)/(3pi) ≈ 0.833. anglesOk_ needs every angle strictly below pi/2. It
            /// returns false only for triples without three finite points.
            /// </summary>
            internal bool CheckOrthoTriangleAngles()
            {
                if (numFinite_ == 3)
                {
                    // no assumption on the order nor direction of the triangle
                    VanishingPoint i = finite_[0];
                    VanishingPoint j = finite_[1];
                    VanishingPoint k = finite_[2];

                    double v1_1 = i.point_.X - j.point_.X;
                    double v1_2 = i.point_.Y - j.point_.Y;
                    double v1_norm = Math.Sqrt(v1_1 * v1_1 + v1_2 * v1_2);

                    double v2_1 = i.point_.X - k.point_.X;
                    double v2_2 = i.point_.Y - k.point_.Y;
                    double v2_norm = Math.Sqrt(v2_1 * v2_1 + v2_2 * v2_2);

                    // Coincident points give a zero norm and a NaN angle, and every comparison
                    // with NaN is false, so such a triple ends with anglesOk_ false.
                    angleA_ = Math.Acos(((v1_1 * v2_1 + v1_2 * v2_2) / (v1_norm * v2_norm)));

                    v1_1 = j.point_.X - i.point_.X;
                    v1_2 = j.point_.Y - i.point_.Y;
                    v1_norm = Math.Sqrt(v1_1 * v1_1 + v1_2 * v1_2);

                    v2_1 = j.point_.X - k.point_.X;
                    v2_2 = j.point_.Y - k.point_.Y;
                    v2_norm = Math.Sqrt(v2_1 * v2_1 + v2_2 * v2_2);

                    double angleB = Math.Acos(((v1_1 * v2_1 + v1_2 * v2_2) / (v1_norm * v2_norm)));

                    double angleC = Math.PI - (angleA_ + angleB);

                    error_ = Math.Max(angleA_, angleB);
                    error_ = Math.Max(error_, angleC);

                    error_ = 0.0;
                    error_ += Math.Abs(Math.PI / 2.0 - angleA_);
                    error_ += Math.Abs(Math.PI / 2.0 - angleB);
                    error_ += Math.Abs(Math.PI / 2.0 - angleC);
                    error_ /= Math.PI;
                    error_ /= 3.0;
                    error_ = 1.0 - error_;
                    
                
                    bool ret = ((angleA_ < (Math.PI / 2.0)) && (angleB < (Math.PI / 2.0)) && (angleC < (Math.PI / 2.0)));

                    anglesOk_ = ret;
                    return true;
                }
                error_ = 0.0;
                return false;
            }


            /// <summary>
            /// For triples with exactly two finite points, measures the angle between the segment
            /// joining them and the vector from the infinite point's position to the image centre.
            /// error_ becomes 1 minus the deviation from pi/2 relative to pi/2: an angle of pi/2 -
            /// 0.05 gives about 0.968. Other triples return false and keep anglesOk_ false.
            /// </summary>
            internal bool CheckCentralLine(PointD center, float angleThreshold)
            {
                
                if (numFinite_ == 2)
                {
                    // get line points
                    

                    PointD inf = new PointD(center.X - inFinite_[0].point_.X, center.Y - inFinite_[0].point_.Y);
                    PointD fin = new PointD(finite_[0].point_.X - finite_[1].point_.X, finite_[0].point_.Y - finite_[1].point_.Y);

                    // ccheck angle between central line and line segment

                    double norm_cp = Math.Sqrt(inf.X * inf.X + inf.Y * inf.Y);
                    double norm_pp = Math.Sqrt(fin.X * fin.X + fin.Y * fin.Y);

                    double angle = Math.Acos((inf.X * fin.X + inf.Y * fin.Y) / (norm_cp * norm_pp));
                    double error = Math.Abs(Math.PI / 2.0 - angle);
                    error /= Math.PI / 2.0;
                    error = 1.0 - error;

                    error_ = error;
                    angleA_ = angle;

                    // This accepts an angle within the threshold of pi/2, which is 0.1 radian,
                    // about 5.7 degrees, as passed in by CheckOrthogoTriangle.
                    anglesOk_ = (Math.Abs(Math.PI / 2.0 - angle) < angleThreshold);
                    
                    return true;
                }

                error_ = 0.0;
                return false;
            }
        }
        #endregion

        #region members
        /// <summary>
        /// Rebuilt and re-sorted by each CheckOrthogoTriangle call; GetBestVanishingPoints looks
        /// only at index 0.
        /// </summary>
        private List<OrthoTriangle> triangles_ = new List<OrthoTriangle>();

        private LineGrouping lineGrouping_;
        private List<VanishingPoint> vanishingPoints_;


        // cluster  (intersection of lines)
        private float minClusterRadius_ = 20.0f;
        private bool enableClustering_ = true;
        private bool updateClusters_ = true;
        private double clusterGroupThreshold_ = 1000.0;
        private int clusterAgeThreshold_ = 35;

        // finding the best vps
        private int thresholdBestVpByNumberOfInliers_ = 6;
        private bool isSquarePixelCamera_ = true;
        private PointD imageCenter_;


        // threasholds
        private double infinityThreshold_ = 0.0001;
		
		// clusters
        private List<Cluster> clusters_ = new List<Cluster>();

        // overlay
        private volatile bool triggerReset_;
        /// <summary>
        /// Set by Reset and ClearVanishingPoints, and consumed at the start of ProcessFrame.
        /// </summary>
        private volatile bool triggerClearVps_;
        private bool drawOverlay_ = false;
        private bool useManualVp_ = false;
        /// <summary>
        /// Running tally of GetBestVanishingPoints results across frames, reset to 0 by either
        /// trigger; a negative value selects the two-point reduction.
        /// </summary>
        private int resultOrder_ = 0;
        
        /// <summary>
        /// Index of the point being dragged, or -1 when the last press hit none; drag_ stays set
        /// until an event arrives without the mouse button, Ctrl or manual mode.
        /// </summary>
        private int selectedPoint_ = 0;
        private bool drag_ = false;
        private System.Drawing.PointF mouse_;

        protected override System.Windows.Forms.Control CreateControl()
        {
            return CreatePropertyGrid(this, 130);
        }
        #endregion

        /// <summary>
        /// Only raises both flags; clusters, points and the tally are cleared on the next
        /// ProcessFrame.
        /// </summary>
        internal override void Reset()
        {
            triggerReset_ = true;
            ClearVanishingPoints();
        }

        internal void ClearVanishingPoints()
        {
            this.triggerClearVps_ = true;
        }

        #region debug
        /// <summary>
        /// Rings mark the raw points only when clustering is off. When a valid triangle exists, its
        /// three points are joined, finite ones listed before infinite ones, with gray for any edge
        /// that touches an infinite point and violet otherwise.
        /// </summary>
        private void DebugDraw(System.Drawing.Graphics overlay)
        {
            

            // mark the vanishing points
            if (enableClustering_ == false)
            {
                int num = 16;
                for (int j = 0; j < vanishingPoints_.Count; j++)
                {
                    overlay.FillEllipse(System.Drawing.Brushes.CadetBlue, (float)vanishingPoints_[j].point_.Xf - (num / 2), (float)vanishingPoints_[j].point_.Yf - (num / 2), num, num);
                    overlay.FillEllipse(System.Drawing.Brushes.White, (float)vanishingPoints_[j].point_.Xf - (num * 0.375f), (float)vanishingPoints_[j].point_.Yf - (num * 0.375f), num * 0.75f, num * 0.75f);
                }
            }

            VanishingPoint[] cluster_a;
            VanishingPoint[] cluster_b;
            int ret = GetBestVanishingPoints(out cluster_a, out cluster_b, false);

            if (ret == 3)
            {
                VanishingPoint[] cluster = new VanishingPoint[3];
                cluster_a.CopyTo(cluster, 0);
                cluster_b.CopyTo(cluster, cluster_a.Length);
                overlay.DrawLine((cluster[0].isInfinite_ || cluster[1].isInfinite_) ? System.Drawing.Pens.Gray : System.Drawing.Pens.Violet, (System.Drawing.PointF)cluster[0].point_, (System.Drawing.PointF)cluster[1].point_);
                overlay.DrawLine((cluster[1].isInfinite_ || cluster[2].isInfinite_) ? System.Drawing.Pens.Gray : System.Drawing.Pens.Violet, (System.Drawing.PointF)cluster[2].point_, (System.Drawing.PointF)cluster[1].point_);
                overlay.DrawLine((cluster[0].isInfinite_ || cluster[2].isInfinite_) ? System.Drawing.Pens.Gray : System.Drawing.Pens.Violet, (System.Drawing.PointF)cluster[0].point_, (System.Drawing.PointF)cluster[2].point_);


                overlay.FillEllipse(System.Drawing.Brushes.Violet, (float)cluster[0].point_.Xf - 3, (float)cluster[0].point_.Yf - 3, 6.0f, 6.0f);
                overlay.FillEllipse(System.Drawing.Brushes.Violet, (float)cluster[1].point_.Xf - 3, (float)cluster[1].point_.Yf - 3, 6.0f, 6.0f);
                overlay.FillEllipse(System.Drawing.Brushes.Violet, (float)cluster[2].point_.Xf - 3, (float)cluster[2].point_.Yf - 3, 6.0f, 6.0f);
            }
        }
        #endregion

        /// <summary>
        /// Acts only in manual mode with Ctrl and a pressed button: the first such event picks the
        /// first point within 10 units of the cursor and starts a drag, and later events move that
        /// point to the cursor through point_. Any other event ends the drag.
        /// </summary>
        internal override bool OnMouseAction(Ixdalin.Controls.Canvas.TransformedMouseEventArgs args, ToolStates s)
        {
            mouse_ = args.Position;
            if (args.MouseDown && (useManualVp_) && (args.Modifier == Keys.Control))
            {
                if (!drag_)
                {
                    selectedPoint_ = -1;
                    for (int i = 0; i < vanishingPoints_.Count; i++)
                    {
                        float dx = (float)vanishingPoints_[i].point_.Xf - (float)args.Position.X;
                        float dy = (float)vanishingPoints_[i].point_.Yf - (float)args.Position.Y;
                        double dist = Math.Sqrt(dx * dx + dy * dy);
                        if (dist < 10.0)
                        {
                            selectedPoint_ = i;
                            drag_ = true;
                            return true;
                        }

                    }
                }
                else if (selectedPoint_ >= 0)
                {
                    vanishingPoints_[selectedPoint_].point_ = (PointD)args.Position;
                    return true;
                }
            
            }
            else
            {
                drag_ = false;
            }
            return false;
        }

        /// <summary>
        /// Tries every unordered triple once, C(n,3) of them, so 6 points give 20. The angle test
        /// returns true for every all-finite triple, even one whose angles fail, so such triples
        /// are kept but sort last; other triples go to the central-line test, and only for
        /// square-pixel cameras. Triples with fewer than two finite points are never kept.
        /// </summary>
        private void CheckOrthogoTriangle()
        {
            int num = vanishingPoints_.Count;
            this.triangles_.Clear();
            for (int i = 0; i < num; i++)
            {
                for (int j = i + 1; j < num; j++)
                {
                    for (int k = j + 1; k < num; k++)
                    {
                        OrthoTriangle tri = new OrthoTriangle(vanishingPoints_[i], vanishingPoints_[j], vanishingPoints_[k]);
                        bool ok = tri.CheckOrthoTriangleAngles();
                        if ((!ok) && (isSquarePixelCamera_))
                            ok = tri.CheckCentralLine(imageCenter_, 0.1f);

                        if (ok)
                            this.triangles_.Add(tri);
                    }
                }
            }
            this.triangles_.Sort();
        }

        /// <summary>
        /// Returns the best to vanishing point (besed on their order) if ans only if it is consistent with an ortho normal triangle.
        /// If the part returns 0, it is not an error, but all dependend functionalties are disabled/ turned-off.
        /// </summary>
        internal int GetBestVanishingPoints(out VanishingPoint[] finite, out VanishingPoint[] infinite, bool clone)
        {
            if ((triangles_.Count > 0) && triangles_[0].IsValid() && (!triggerClearVps_))
            {
                OrthoTriangle tri = triangles_[0];
                infinite = new VanishingPoint[tri.inFinite_.Length];
                finite = new VanishingPoint[tri.finite_.Length];
                for (int i = 0; i < tri.inFinite_.Length; i++)
                    infinite[i] = clone ? (VanishingPoint)tri.inFinite_[i].Clone() : tri.inFinite_[i];
                for (int i = 0; i < tri.finite_.Length; i++)
                    finite[i] = clone ? (VanishingPoint)tri.finite_[i].Clone() : tri.finite_[i];
                return 3;
            }
            else
            {
                finite = infinite = null;
                int num = vanishingPoints_.Count;
                if (num > 1)
                {
                    // Three points are taken whenever more than two exist; the first pass sizes
                    // the arrays, and the second fills them in list order.
                    int nWanted = (vanishingPoints_.Count > 2) ? 3 : 2;
                    int infCount = 0;
                    for (int i = 0; i < nWanted; i++)
                    {
                        if (vanishingPoints_[i].isInfinite_)
                            infCount++;
                    }

                    infinite = new VanishingPoint[infCount];
                    finite = new VanishingPoint[nWanted - infCount];
                    infCount = 0;
                    int finCount = 0;
                    for (int i = 0; i < nWanted; i++)
                    {
                        if (vanishingPoints_[i].isInfinite_)
                            infinite[infCount++] = clone ? (VanishingPoint)vanishingPoints_[i].Clone() : vanishingPoints_[i];
                        else
                            finite[finCount++] = clone ? (VanishingPoint)vanishingPoints_[i].Clone() : vanishingPoints_[i];
                    }
                    return -nWanted;
                }
                return 0;
            }
        }
    }
    #endregion
}
