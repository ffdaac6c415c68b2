/*
 * Builds the pieces of a 3D frame element in local coordinates, and the rotation that links them
 * to global ones. BuildLocalAxes turns the two end points and a third point into a 3×3 matrix of
 * direction cosines. BlockDiagonal6 repeats that matrix for a node's three translations and three
 * rotations, and BlockDiagonal12 repeats it again for the element's two nodes.
 * BuildStiffnessMatrix and BuildMassMatrix fill 12×12 matrices in the same order: at each node
 * axial, local y, local z, twist, then the rotations paired with Iy and Iz, with the second node
 * at indices 6–11. Both builders write only entries on or above the diagonal.
 */
using System;
using MatrixMath;
using MatrixModels;
using ElementModels;
using XYZ = MathLib.Geometry.XYZ;


namespace BeamElements
{
    class BeamElementFormulas
    {

        //좌표값으로부터 전사 행렬 구하기
        internal static Matrix BuildLocalAxes(XYZ start, 
                             XYZ end,
                             XYZ pointInPlaneXY)
        {
            // Rows of the result are the unit local x, y and z axes in global coordinates. x runs
            // from start to end, z is normal to the plane through the element and pointInPlaneXY,
            // and y = z × x completes a right-handed set. start and end must differ, and the third
            // point must not lie on the element's line; otherwise a length below is zero and the
            // axes come out NaN.
            double[,] theta_ = new double[3, 3];

            double dif_0 = end.x - start.x;
            double dif_1 = end.y - start.y;
            double dif_2 = end.z - start.z;

            double xl_length = Math.Sqrt(
                    dif_0 * dif_0 +
                    dif_1 * dif_1 +
                    dif_2 * dif_2
                );

            //_1
            double xlx = (dif_0) / xl_length;
            double xly = (dif_1) / xl_length;
            double xlz = (dif_2) / xl_length;

            XYZ zlxyz;
            zlxyz.x = pointInPlaneXY.x - start.x;
            zlxyz.y = pointInPlaneXY.y - start.y;
            zlxyz.z = pointInPlaneXY.z - start.z;

            XYZ ValueofA;
            // A = x × (point − start). Example: start (0,0,0), end (2,0,0) and point (0,1,0) give
            // x = (1,0,0), A = (0,0,1), z = (0,0,1) and y = (0,1,0), so the result is the
            // identity.
            ValueofA.x = (xly * zlxyz.z - xlz * zlxyz.y);
            ValueofA.y = -(xlx * zlxyz.z - xlz * zlxyz.x);
            ValueofA.z = (xlx * zlxyz.y - xly * zlxyz.x);

            double LengthOfA = ValueofA.Magnitude();


            //_2
            XYZ zl;
            // z is A scaled by 1/Magnitude(); its sign flips if the third point moves to the other
            // side of the element.
            zl.x = ValueofA.x / LengthOfA;
            zl.y = ValueofA.y / LengthOfA;
            zl.z = ValueofA.z / LengthOfA;

            XYZ yl;
            // y = z × x; because z and x are unit length and perpendicular, y needs no
            // normalizing.
            yl.x = zl.y * xlz - zl.z * xly;
            yl.y = -(zl.x * xlz - zl.z * xlx);
            yl.z = zl.x * xly - zl.y * xlx;


            // Each row holds direction cosines, so multiplying a global vector by this matrix
            // gives its local components.
            theta_[0, 0] = xlx;
            theta_[0, 1] = xly;
            theta_[0, 2] = xlz;

            theta_[1, 0] = yl.x;
            theta_[1, 1] = yl.y;
            theta_[1, 2] = yl.z;

            theta_[2, 0] = zl.x;
            theta_[2, 1] = zl.y;
            theta_[2, 2] = zl.z;

            return new Matrix(theta_);
        }

        //전사행렬로부터 전사 행렬 구하기
        internal static Matrix BlockDiagonal6(Matrix m)
        {
            // Places m's top-left 3×3 block on both diagonal blocks of a 6×6 matrix, so one
            // rotation acts on a node's translations (0–2) and rotations (3–5). The off-diagonal
            // blocks stay zero because a new array starts zeroed.
            double[,] toret = new double[6, 6];

            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    toret[i, j] = m.Data[i, j];
                }
            }

            for (int i = 3; i < 6; i++)
            {
                for (int j = 3; j < 6; j++)
                {
                    toret[i, j] = m.Data[i - 3, j - 3];
                }
            }

            return new Matrix(toret);
        }


        internal static Matrix BlockDiagonal12(Matrix lef, Matrix righ)
        {
            // Places lef on indices 0–5 and righ on 6–11 of a 12×12 matrix, for the first and
            // second node. Each input must be at least 6×6, and the coupling blocks stay zero.
            double[,] temp = new double[12,12];

            for (int i = 0; i < 6; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    temp[i, j] = lef.Data[i, j];
                }
            }

            for (int i = 6; i < 12; i++)
            {
                for (int j = 6; j < 12; j++)
                {
                    temp[i, j] = righ.Data[i - 6, j - 6];
                }
            }

            return new Matrix(temp);
        }


        //국부좌표계의 뼈대요소의 강성 메트릭스 구하기
        internal static StiffnessMatrix BuildStiffnessMatrix(FrameElementModel sp,
                                double g1y,
                                double g1z,
                                bool ignored
                                        )

        {
            StiffnessMatrix _k_local = new StiffnessMatrix(12);

            // When ignored is true, the freshly constructed matrix is returned without any entries
            // written.
            if (ignored)
            {
                return _k_local;
            }

            // phi = g1·E/(G·A·L²) measures shear deformation. phi = 0 makes every factor below
            // equal 1 and gives the plain bending terms 12EI/L³, 6EI/L², 4EI/L and 2EI/L. phi_y
            // (from g1y) feeds the Iz terms, and phi_z (from g1z) feeds the Iy terms.
            double phi_y = g1y * sp.Material.ElasticModulus / (sp.Material.ShearModulus * sp.Section.Area * sp.Length * sp.Length); 

            double phi_z = g1z * sp.Material.ElasticModulus / (sp.Material.ShearModulus * sp.Section.Area * sp.Length * sp.Length);

            // Example: phi_y = 0.05 gives rho_y = 1/1.6 = 0.625, thetaz_ = 1.15/1.6 = 0.71875 and
            // psi_y = 0.7/1.6 = 0.4375. Shear thus lowers the far-end rotation coupling more than
            // the near-end term.
            double rho_y = 1 / (1 + 12 * phi_y);
            double rho_z = 1 / (1 + 12 * phi_z);

            double thetaz_ = (1 + 3 * phi_y) / (1 + 12 * phi_y);
            double thetay_ = (1 + 3 * phi_z) / (1 + 12 * phi_z);

            double psi_y = (1 - 6 * phi_y) / (1 + 12 * phi_y);
            double psi_z = (1 - 6 * phi_z) / (1 + 12 * phi_z);

            //////////////////////////////////////////////////

            //#1
            double E = sp.Material.ElasticModulus;
            double G = sp.Material.ShearModulus;
            double _Iy = sp.Section.MomentOfInertiaY;
            double _Iz = sp.Section.MomentOfInertiaZ;
            double _It = sp.Section.TorsionalConstant;
            double _A = sp.Section.Area;

            double dux = sp.Length;
            double square_dux = dux * dux;
            double cubic_dux = dux * dux * dux;

            // Axial terms couple index 0 at the first node with index 6 at the second; row 6 needs
            // only its diagonal because entry (0,6) already covers the pair.
            _k_local.SetValue(0, 0, E * _A / dux);
            _k_local.SetValue(0, 6, -E * _A / dux);

            //#2
            _k_local.SetValue(1, 1, rho_y * 12 * E * _Iz / cubic_dux);
            _k_local.SetValue(1, 5, rho_y *  6 * E * _Iz / square_dux);
            _k_local.SetValue(1, 7, rho_y * -12 * E * _Iz / cubic_dux);
            _k_local.SetValue(1, 11, rho_y   *  6 * E * _Iz / square_dux);

            //#3
            _k_local.SetValue(2, 2, rho_z   * 12 * E * _Iy / cubic_dux);
            _k_local.SetValue(2, 4, rho_z   * -6 * E * _Iy / square_dux);
            _k_local.SetValue(2, 8, rho_z   * -12 * E * _Iy / cubic_dux);
            _k_local.SetValue(2, 10, rho_z  * -6 * E * _Iy / square_dux);

            //#4
            _k_local.SetValue(3, 3, G * _It / dux);
            _k_local.SetValue(3, 9, -G * _It / dux);



            //#5
            _k_local.SetValue(4, 4, thetay_   * 4 * E * _Iy / dux);
            _k_local.SetValue(4, 8, rho_z     * 6 * E * _Iy / square_dux);
            _k_local.SetValue(4, 10, psi_z     * 2 * E * _Iy / dux);


            //#6
            _k_local.SetValue(5, 5, thetaz_   * 4 * E * _Iz / dux);
            _k_local.SetValue(5, 7, rho_y     * -6 * E * _Iz / square_dux);
            _k_local.SetValue(5, 11, psi_y     * 2 * E * _Iz / dux);



            //#7
            _k_local.SetValue(6, 6, E * _A / dux);


            //#8
            _k_local.SetValue(7, 7, rho_y     * 12 * E * _Iz / cubic_dux);
            _k_local.SetValue(7, 11, rho_y    * -6 * E * _Iz / square_dux);



            //#9
            _k_local.SetValue(8, 8, rho_z     * 12 * E * _Iy / cubic_dux);
            _k_local.SetValue(8, 10, rho_z    * 6 * E * _Iy / square_dux);



            //#10
            _k_local.SetValue(9, 9, G * _It / dux);


            //#11
            _k_local.SetValue(10, 10, thetay_  * 4 * E * _Iy / dux);



            //#12
            _k_local.SetValue(11, 11, thetaz_  * 4 * E * _Iz / dux);


            return _k_local;
        }


        internal static StiffnessMatrix BuildMassMatrix(FrameElementModel sp,
                                    bool rigid,
                                    double mass
                                    )
        {
            StiffnessMatrix _ = new StiffnessMatrix(12);

            // r_of_g² = (Iy + Iz)/A scales the torsional mass terms at 3 and 9, giving rotary
            // inertia about the element axis.
            double r_of_g = Math.Sqrt((sp.Section.MomentOfInertiaY + sp.Section.MomentOfInertiaZ) / sp.Section.Area);

            double dux = sp.Length;
            double square_dux = sp.Length * sp.Length;

            // mass is spread over the whole element. In either branch only entries on or above the
            // diagonal are written.
            if(!rigid)
            {
                //_lm
                {
                    // Consistent mass with coefficients over 420. With mass = 420, the axial terms
                    // are 140 and 70 and the transverse diagonal is 156; the rotation terms also
                    // carry L or L².
                    _.SetValue(0, 0, 140 * mass / 420d      );
                    _.SetValue(0, 6,  70 * mass / 420d          );
                    _.SetValue(1, 1, 156 * mass / 420d          );
                    _.SetValue(1, 5,  22 * dux * mass / 420d      );
                    _.SetValue(1, 7,  54 * mass / 420d          );
                    _.SetValue(1, 11,-13 * dux * mass / 420d      );
                    _.SetValue(2, 2, 156 * mass / 420d          );
                    _.SetValue(2, 4, -22 * dux * mass / 420d      );
                    _.SetValue(2, 8,  54 * mass / 420d          );
                    _.SetValue(2, 10, 13 * dux * mass / 420d      );
                    _.SetValue(3, 3, 140 * r_of_g * r_of_g * mass / 420d      );
                    _.SetValue(3, 9,  70  * r_of_g * r_of_g * mass / 420d      );
                    _.SetValue(4, 4,  4 * square_dux * mass / 420d      );
                    _.SetValue(4, 8, -13 * dux * mass / 420d      );
                    _.SetValue(4, 10,  -3 * square_dux * mass / 420d );
                    _.SetValue(5, 5,  4 * square_dux * mass / 420d      );
                    _.SetValue(5, 7,  13 * dux * mass / 420d      );
                    _.SetValue(5, 11,  -3 * square_dux * mass / 420d      );
                    _.SetValue(6, 6, 140 * mass / 420d      );
                    _.SetValue(7, 7, 156  * mass / 420d      );
                    _.SetValue(7, 11, -22 * dux * mass / 420d      );
                    _.SetValue(8, 8, 156 * mass / 420d      );
                    _.SetValue(8, 10,  22 * dux * mass / 420d      );
                    _.SetValue(9, 9, 140 * r_of_g * r_of_g * mass / 420d      );
                    _.SetValue(10, 10, 4 * square_dux * mass / 420d      );
                    _.SetValue(11, 11,  4 * square_dux * mass / 420d      );

                }
            }

            else
            {
                {
                    // The rigid branch puts half of mass on each node's three translations (0–2
                    // and 6–8); rotational and torsional entries are not written.
                    _.SetValue(0, 0, mass / 2);
                    _.SetValue(1, 1, mass / 2);
                    _.SetValue(2, 2, mass / 2);
                    _.SetValue(6, 6, mass / 2);
                    _.SetValue(7, 7, mass / 2);
                    _.SetValue(8, 8, mass / 2);
                }
            }

            return _;
        }




        internal static void SplitBlocks(Matrix transMatrix, 
                                     int splitRow,
                                     int splitCol,
                                     out Matrix ToReturn_1, 
                                     out Matrix ToReturn_2, 
                                     out Matrix ToReturn_3, 
                                     out Matrix ToReturn_4)
        {
            ToReturn_1 = null;
            ToReturn_2 = null;
            ToReturn_3 = null;
            ToReturn_4 = null;
        }
    }
}
