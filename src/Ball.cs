using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FreaKicK
{
    /// <summary>
    /// The ball: counts the goals and tells when it meets the keeper, a defender or the net.
    /// </summary>
    class Ball:ThreeDModel
    {
        public int Score { get; set; }

        public void BallDraw(Vector3 cameraPosition)
        {
            DrawTheModel(cameraPosition);
        }

        //the two models' world bounding spheres meet
        public bool Collision(ThreeDModel other)
        {
            return WorldSphere(this).Intersects(WorldSphere(other));
        }

        //the ball meets the box around the other model's vertices in the world, e.g. the net
        public bool CheckForCollision(ThreeDModel other)
        {
            Model model = other.ThreeDModelFile;
            // The vertices are read from the graphics card once and kept in the model's Tag.
            if (!(model.Tag is Vector3[]))
            {
                List<Vector3> points = new List<Vector3>();
                foreach (ModelMesh mesh in model.Meshes)
                {
                    foreach (ModelMeshPart part in mesh.MeshParts)
                    {
                        int stride = part.VertexBuffer.VertexDeclaration.VertexStride;
                        Vector3[] vertices = new Vector3[part.NumVertices];
                        part.VertexBuffer.GetData(part.VertexOffset * stride, vertices, 0, part.NumVertices, stride);
                        points.AddRange(vertices);
                    }
                }
                model.Tag = points.ToArray();
            }
            Vector3[] local = (Vector3[])model.Tag;
            Vector3[] world = new Vector3[local.Length];
            Matrix transform = other.World;
            Vector3.Transform(local, ref transform, world);
            return WorldSphere(this).Intersects(BoundingBox.CreateFromPoints(world));
        }

        static BoundingSphere WorldSphere(ThreeDModel model)
        {
            BoundingSphere sphere = model.ThreeDModelFile.Meshes[0].BoundingSphere;
            foreach (ModelMesh mesh in model.ThreeDModelFile.Meshes)
                sphere = BoundingSphere.CreateMerged(sphere, mesh.BoundingSphere);
            return sphere.Transform(model.World);
        }
    }
}
