/*
 * Splits the side of a cone into forward and backward angular sectors for drawing.
 * BuildConeSectors first finds two edge angles on the base oval. It uses GetTopArcAngles when
 * TopRatio is 1 and GetBottomArcAngles otherwise, feeding each a point projected through the
 * cone's transforms and the device's plane transform. It then sorts those edges, repeated one turn
 * later, together with the arc's start and end, and turns the order of their keys into a case
 * number through a table cached in Registry2.table. Finally it appends ConeSector values to the
 * two caller-owned lists.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Text;

using DataDynamics.SharpGraph.Graphics.Shapes;

namespace DataDynamics.SharpGraph.Graphics.Devices
{
    /// <summary>
    /// Only static helpers; the private constructor keeps it from being instantiated.
    /// </summary>
    class ConeSectorBuilder
    {
        /// <summary>
        /// Absolute tolerance on the residual that IsRoot accepts as zero.
        /// </summary>
        const double _epsilon = 0.00000001; // defines the calculation exactness
        private ConeSectorBuilder() {}

        // oval is defined as x = rx * cos(fi), y = ry * sin(fi), where fi in [0; 2 * Math.PI]
        public static void GetTopArcAngles(double rx, double ry, double x0, double y0,
            Matrix transform, out double fi1, out double fi2)
        {
            // Only the linear part of the matrix (elements 0 to 3) is read here, so the
            // translation does not change these angles.
            double a = transform.Elements[0];
            double b = transform.Elements[1];
            double c = transform.Elements[2];
            double d = transform.Elements[3];

            // 2d matrix transform with 2d oval rotation gives us these equations:
            // (23) tg(fi) = {ry * (Y0 * c - X0 * d)} / {rx * (- X0 * b + Y0 * a}
            double fi1v = Math.Atan2(ry * (y0 * c - x0 * d), rx * (-x0 * b + y0 * a));

            // Atan2 returns a value in (-pi, pi], and shifting it by pi moves fi1 into [-pi/2,
            // 3*pi/2). For example, fi1v = 0 gives fi1 = pi and fi2 = 2*pi, while fi1v = 3*pi/4
            // gives fi1 = -pi/4 and fi2 = 3*pi/4. fi2 is always exactly pi past fi1.
            if (fi1v < Math.PI / 2)
                fi1 = fi1v + Math.PI;
            else
                fi1 = fi1v - Math.PI;
            fi2 = fi1 + Math.PI;
        }

        /// <summary>
        /// Solves m0 + m1*sin(fi) + m2*cos(fi) = 0, the residual IsRoot checks, using all six
        /// matrix elements including the translation. It returns the smallest valid root in fi1 and
        /// the largest in fi2, falling back to 0 and pi when nothing solves it.
        /// </summary>
        public static void GetBottomArcAngles(double rx, double ry, double x0, double y0,
            Matrix transform, out double fi1, out double fi2)
        {
            double a = transform.Elements[0];
            double b = transform.Elements[1];
            double c = transform.Elements[2];
            double d = transform.Elements[3];
            double e = transform.Elements[4];
            double f = transform.Elements[5];
            // 2d perspective matrix transform with 2d oval rotation gives us these equations:
            // (24) (-b*c + a*d)*rx*ry*sin^2(fi) + (-b*e + b*X0 + a*f - a*Y0)*rx*sin(fi) + (d*e - d*X0 - c*f + c*Y0)*ry*cos(fi) = 0
            // (25) (-b*c + a*d)*rx*ry*sin^2(fi) + (-b*e + b*X0 + a*f - a*Y0)*rx*sin(fi) + (d*e - d*X0 - c*f + c*Y0)*ry*sqrt(1-sin^2(fi)) = 0
            
            double m0 = (-b*c + a*d)*rx*ry;
            
            // m0 is the determinant a*d - b*c scaled by rx*ry, so it is zero for a singular matrix
            // or a zero radius. m1 and m2 depend on the offset between the translation (e, f) and
            // (x0, y0).
            double m1 = (-b*e + b*x0 + a*f - a*y0)*rx;

            double m2 = (d*e - d*x0 - c*f + c*y0)*ry;

            // With m0 zero the equation is m1*sin + m2*cos = 0, which Atan2(-m2, m1) solves
            // exactly because sin and cos proportional to -m2 and m1 cancel. For example, m1 = 1
            // and m2 = 1 give fi1 = -pi/4 and fi2 = 3*pi/4.
            if(m0 == 0)
            {
                fi1 = Math.Atan2(-m2, m1);
                fi2 = fi1 + Math.PI;
                return;
            }

            // Moving m0 + m1*s to one side (s = sin(fi)) and squaring gives (m1^2 + m2^2)*s^2 +
            // 2*m0*m1*s + (m0^2 - m2^2) = 0; this is its leading coefficient.
            double divideMultiplexor = m1*m1 + m2*m2;

            // A zero leading coefficient with m0 nonzero leaves m0 = 0, which cannot hold, so the
            // fallback pair is returned.
            if(divideMultiplexor == 0)
            {
                fi1 = 0; // zero value is used instead of the undefined angle value according to the mathematical logic
                fi2 = fi1 + Math.PI;
                return;
            }

            // Linear coefficient and constant term of the same quadratic in s.
            double discriminantSecondOrder = 2 * m0 * m1;
            double discriminant = m0 * m0 - m2 * m2;

            // A negative discriminant makes Sqrt return NaN, and a quotient outside [-1, 1] makes
            // Asin return NaN. NaN candidates never pass IsRoot, since every comparison with NaN
            // is false.
            double discrSqrt = Math.Sqrt(discriminantSecondOrder*discriminantSecondOrder - 4*divideMultiplexor*discriminant);
            double root31 = Math.Asin((-discriminantSecondOrder + discrSqrt)/(2*(divideMultiplexor)));
            double root32 = Math.Asin((-discriminantSecondOrder - discrSqrt)/(2*(divideMultiplexor)));
            // Asin only returns angles in [-pi/2, pi/2], so pi minus each adds the other angle
            // with the same sine. Squaring dropped the sign of cos, so some of the four candidates
            // solve m0 + m1*sin - m2*cos = 0 instead; IsRoot removes those.
            double[] roots4 = new double[4]
                {
                    root31, -root31 + Math.PI, root32, -root32 + Math.PI// four roots by x (because of sin(t) we need two additional roots) are obtained
                };

            // Ascending order makes the first accepted root the smallest, so fi1 <= fi2 whenever
            // two or more pass.
            Array.Sort(roots4);

            fi1 = 0; // zero value is used instead of the undefined angle value according to the mathematical logic
            fi2 = fi1 + Math.PI;

            // The first passing root becomes fi1 and every later one overwrites fi2, so fi2 ends
            // as the largest. If exactly one passes, fi2 keeps pi from above. A double root, such
            // as s = 1 giving pi/2 twice, sets both to the same angle.
            bool passOnceRoot = false;
            for(int i = 0; i < 4; i++)
            {
                if(IsRoot(m0, m1, m2, roots4[i]))
                {
                    if(!passOnceRoot)
                    {
                        fi1 = roots4[i];
                        passOnceRoot = true;
                    }
                    else
                        fi2 = roots4[i];
                }
            }
        }

        /// <summary>
        /// Evaluates f1 + f2*sin(root) + f3*cos(root) and accepts the angle when the absolute value
        /// is below _epsilon. The tolerance is not scaled by the size of the coefficients.
        /// </summary>
        private static bool IsRoot(double f1, double f2, double f3, double root)
        {
            double funcValueInRoot = f1 + f2*Math.Sin(root) + f3*Math.Cos(root);
            return Math.Abs(funcValueInRoot) < _epsilon;
        }

        /// <summary>
        /// Appends to forwardSectors and backwardSectors without clearing them. When TopRatio is 0
        /// or 1, cone.extraData is cast to Device2d.ConeDeviceData without a check.
        /// </summary>
        public static void BuildConeSectors(Cone cone, Device2d device, ArrayList forwardSectors, ArrayList backwardSectors)
        {
            // The table maps the sorted order of face and arc angle keys to a case number; it is
            // built on first call and kept in Registry2.table.
            if(Registry2.table == null)
            {
                // Ten known orders. Each key string lists the six angle keys in ascending order,
                // e.g. "f0a0f1a1f2f3" means the arc starts between fi1 and fi2 and ends between
                // fi2 and fi1 + 2*pi.
                Hashtable sectorCases = new Hashtable(22, (float)0.5);
                sectorCases.Add("a0a1f0f1f2f3", (int)0);
                sectorCases.Add("f0f1a0a1f2f3", (int)1);
                sectorCases.Add("a0f0a1f1f2f3", (int)2);
                sectorCases.Add("f0f1a0f2a1f3", (int)3);
                sectorCases.Add("a0f0f1a1f2f3", (int)4);
                sectorCases.Add("f0f1a0f2f3a1", (int)5);
                sectorCases.Add("f0a0a1f1f2f3", (int)6);
                sectorCases.Add("f0f1f2a0a1f3", (int)7);
                sectorCases.Add("f0a0f1a1f2f3", (int)8);
                sectorCases.Add("f0a0f1f2a1f3", (int)9);
                Registry2.table = sectorCases;
            }

            // step 1: determine start and sweep angles
            double startAngle = cone.StartAngle;
            // Only sweeps above 2*pi are clamped. A sweep of exactly 2*pi later takes the
            // full-circle branch, and a negative sweep is left as it is.
            double sweepAngle = cone.SweepAngle;

            // take startAngle to its main form
            int fullLaps = (int)Math.Floor(startAngle / (2 * Math.PI));
            // Subtracting whole turns maps startAngle into [0, 2*pi). For -pi/2, Floor(-0.25) =
            // -1, so startAngle becomes 3*pi/2; the check below catches a tiny negative value left
            // by rounding.
            startAngle -= fullLaps * 2 * Math.PI;
            if(startAngle < 0)
                startAngle += 2 * Math.PI;

            // make sweepAngle to be the main angle form
            if(sweepAngle > 2 * Math.PI)
                sweepAngle = 2*Math.PI;

            // step 2: calculate critical angles
            ArrayList angles = new ArrayList();
            // Filled by whichever helper runs below; fi1 and fi2 are the two edges of the base
            // oval.
            double fi1, fi2;
            //calculate base coordinates
            float topRatio = cone.TopRatio;
            // An exact top ratio of 1 uses the difference between the projected origins of the top
            // and bottom transforms as the offset for GetTopArcAngles.
            if(topRatio == 1)
            {
                // H => oo
                PointF[] ps = new PointF[1] { new PointF(0, 0) };
                ((Device2d.ConeDeviceData)cone.extraData).TopTransform.TransformPoints(ps);

                PointF[] hs = new PointF[1] { new PointF(0, 0) };
                ((Device2d.ConeDeviceData)cone.extraData).BottomTransform.TransformPoints(hs);

                GetTopArcAngles(cone.OuterRX, cone.OuterRY, ps[0].X - hs[0].X, ps[0].Y - hs[0].Y, device.GetPlaneTransform(),
                    out fi1, out fi2);
            }
            else
            {
                // For other ratios the projected point is where (0, 0) lands under a transform at
                // some height. When TopRatio is 0 that is the top transform; otherwise it is
                // BottomY + Height/(1 - TopRatio), so Height 10 with TopRatio 0.5 builds it 20
                // above BottomY.
                Matrix matrix;
                if(cone.TopRatio == 0)
                    matrix = ((Device2d.ConeDeviceData)cone.extraData).TopTransform;
                else
                {
                    float zRatio = cone.Height / (1 - cone.TopRatio);
                    matrix = device.BuildConeTransform(cone.Center, Device2d.ObserverRight, Device2d.ObserverForward, cone.BottomY + zRatio);
                }

                PointF[] ps = new PointF[1] { new PointF(0, 0) };
                matrix.TransformPoints(ps);

                GetBottomArcAngles(cone.OuterRX, cone.OuterRY, ps[0].X, ps[0].Y, device.GetPlaneTransform(),
                    out fi1, out fi2);
            }

            // use absolute order of angles in calculations
            FaceEdgeAngle m00 = new FaceEdgeAngle(0, fi1);
            // f1 carries fi2; with f0 these are the first pair of edges.
            FaceEdgeAngle m01 = new FaceEdgeAngle(1, fi2);
            // Repeats the edges one turn later, so an arc that wraps past 2*pi
            // still sorts between known edges.
            FaceEdgeAngle m02 = new FaceEdgeAngle(2, 2*Math.PI + fi1);
            // The fourth edge is one turn after fi2.
            FaceEdgeAngle m03 = new FaceEdgeAngle(3, 2*Math.PI + fi2);
                
            // The face edges are added first; in the full-circle branch the list is used unsorted
            // in this insertion order.
            angles.Add(m00);
            angles.Add(m01);
            angles.Add(m02);
            angles.Add(m03);

            // Exact comparison: only a sweep clamped to, or given as, exactly 2*pi skips the case
            // analysis.
            if(sweepAngle != 2 * Math.PI)
            {
                ArcEdgeAngle m10 = new ArcEdgeAngle(0, startAngle);
                // a1 may exceed 2*pi; start 3*pi/2 with sweep pi gives 5*pi/2. The repeated edges
                // f2 and f3 let such an end still fall into a listed order.
                ArcEdgeAngle m11 = new ArcEdgeAngle(1, startAngle + sweepAngle);
                angles.Add(m10);
                angles.Add(m11);

                // step 3: define arccos angle order
                angles.Sort();

                // With fi1 = pi/2, fi2 = 3*pi/2, start pi and sweep pi/4, the angles sort as pi/2,
                // pi, 5*pi/4, 3*pi/2, 5*pi/2, 7*pi/2, giving "f0a0a1f1f2f3" and case 6.
                StringBuilder caseToCalc = new StringBuilder();
                for(int i = 0; i < angles.Count; ++i)
                {
                    SectorAngle currentAngle = (SectorAngle)angles[i];

                    caseToCalc.Append(currentAngle.Key);
                }

                // Any key order not listed in the table throws here.
                object sectorCase = Registry2.table[caseToCalc.ToString()];
                if(sectorCase == null)
                    throw new InvalidOperationException("Wrong configuration occured");

                // Spans between f0 and f1 (and between f2 and f3) go to backwardSectors, and spans
                // between f1 and f2, or before f0, go to forwardSectors. Arcs that cross an edge
                // are split at it. Every sector uses m00 as its cone start point.
                switch((int)sectorCase)
                {
                    case 0:
                        forwardSectors.Add(new ConeSector(cone, m11, m10, m00));
                        break;
                    case 1:
                        // With edge f1 + pi/2 and direction 1, a pair whose a0 is at or before the
                        // edge ends in ascending order, and one whose a0 is past it ends
                        // descending. A pair enclosing the edge is left unchanged.
                        ProveThatGreaterAngleGoesFirst(ref m10, ref m11, m01.Angle + Math.PI/2, 1);
                        forwardSectors.Add(new ConeSector(cone, m10, m11, m00));
                        break;
                    case 2:
                        forwardSectors.Add(new ConeSector(cone, m10, m00, m00));
                        backwardSectors.Add(new ConeSector(cone, m00, m11, m00));
                        break;
                    case 3:
                        forwardSectors.Add(new ConeSector(cone, m10, m02, m00));
                        backwardSectors.Add(new ConeSector(cone, m02, m11, m00));
                        break;
                    case 4:
                        forwardSectors.Add(new ConeSector(cone, m10, m00, m00));
                        forwardSectors.Add(new ConeSector(cone, m01, m11, m00));
                        backwardSectors.Add(new ConeSector(cone, m00, m01, m00));
                        break;
                    case 5:
                        // Moving a1 back one turn places it after f1, in the same range as a0,
                        // before the pair is ordered. Which of the two forward layouts is used
                        // depends on whether a0 ends up greater than a1; the span from f1 to f3 -
                        // 2*pi... in both layouts the span from m00 to m01 goes backward.
                        m11.Angle -= 2 * Math.PI;
                        ProveThatGreaterAngleGoesFirst(ref m10, ref m11, m01.Angle + Math.PI/2, 1);
                        if(m10.Angle > m11.Angle)
                        {
                            forwardSectors.Add(new ConeSector(cone, m10, m02, m00));
                            forwardSectors.Add(new ConeSector(cone, m01, m11, m00));
                        }
                        else
                        {
                            forwardSectors.Add(new ConeSector(cone, m01, m10, m00));
                            forwardSectors.Add(new ConeSector(cone, m11, m02, m00));
                        }
                    
                        backwardSectors.Add(new ConeSector(cone, m00, m01, m00));
                        break;
                    case 6:
                        // Same ordering rule as case 1, but around f0 + pi/2 with the direction
                        // reversed.
                        ProveThatGreaterAngleGoesFirst(ref m10, ref m11, m00.Angle + Math.PI/2, -1);
                        backwardSectors.Add(new ConeSector(cone, m10, m11, m00));
                        break;
                    case 7:
                        // The arc lies between f2 and f3, so the edge used is f2 + pi/2.
                        ProveThatGreaterAngleGoesFirst(ref m10, ref m11, m02.Angle + Math.PI/2, -1);
                        backwardSectors.Add(new ConeSector(cone, m10, m11, m00));
                        break;
                    case 8:
                        backwardSectors.Add(new ConeSector(cone, m10, m01, m00));
                        forwardSectors.Add(new ConeSector(cone, m01, m11, m00));
                        break;
                    case 9:
                        // The arc ends between f2 and f3, so subtracting one turn puts a1 between
                        // f0 and f1, the same backward span as a0. The two backward pieces are
                        // then laid out by their order, while the span from f1 to f2 goes forward.
                        m11.Angle -= 2 * Math.PI;
                        ProveThatGreaterAngleGoesFirst(ref m10, ref m11, m00.Angle + Math.PI/2, -1);
                        if(m10.Angle > m11.Angle)
                        {
                            backwardSectors.Add(new ConeSector(cone, m10, m01, m00));
                            backwardSectors.Add(new ConeSector(cone, m00, m11, m00));
                        }
                        else 
                        {
                            backwardSectors.Add(new ConeSector(cone, m00, m10, m00));
                            backwardSectors.Add(new ConeSector(cone, m11, m01, m00));
                        }
                    
                        forwardSectors.Add(new ConeSector(cone, m01, m02, m00));
                        break;
                    default:
                        throw new InvalidOperationException("Wrong configuration occured");
                }
            } 
            else
            {
                // Full sweep: backward from fi1 to fi2 and forward from fi2 to fi1 + 2*pi.
                backwardSectors.Add(new ConeSector(cone, (SectorAngle)angles[0], (SectorAngle)angles[1], m00));
                forwardSectors.Add(new ConeSector(cone, (SectorAngle)angles[1], (SectorAngle)angles[2], m00));
            }
        }

        /// <summary>
        /// Swaps the caller's two variables when edgeAngle is not inside [a0, a1]. Afterwards a1 -
        /// a0 has the sign orderDirectionBeforeEdge if a0 is at or before the edge, and the
        /// opposite sign otherwise. For example, a0 = 1, a1 = 2, edge 3 and direction -1: a0 is
        /// before the edge and Sign(1) is not -1, so they swap to 2 and 1. Equal angles give sign 0
        /// and are swapped, which changes no value.
        /// </summary>
        private static void ProveThatGreaterAngleGoesFirst(ref ArcEdgeAngle a0, ref ArcEdgeAngle a1, double edgeAngle, int orderDirectionBeforeEdge)
        {
            // if an edge angle is positioned between the angles we return
            if(a0.Angle <= edgeAngle && edgeAngle <= a1.Angle)
                return;

            int direction;
            if(a0.Angle <= edgeAngle)
                direction = orderDirectionBeforeEdge;
            else
                direction = -orderDirectionBeforeEdge;

            if(Math.Sign(a1.Angle - a0.Angle) != direction)
            {
                ArcEdgeAngle temp = a0;
                a0 = a1;
                a1 = temp;
            }
        }
    }
}
