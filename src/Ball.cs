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
            List<Vector3> points = new List<Vector3>();
            foreach (ModelMesh mesh in other.ThreeDModelFile.Meshes)
            {
                foreach (ModelMeshPart part in mesh.MeshParts)
                {
                    int stride = part.VertexBuffer.VertexDeclaration.VertexStride;
                    Vector3[] vertices = new Vector3[part.NumVertices];
                    part.VertexBuffer.GetData(part.VertexOffset * stride, vertices, 0, part.NumVertices, stride);
                    foreach (Vector3 vertex in vertices)
                        points.Add(Vector3.Transform(vertex, other.World));
                }
            }
            return WorldSphere(this).Intersects(BoundingBox.CreateFromPoints(points));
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
