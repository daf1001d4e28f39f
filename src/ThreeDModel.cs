using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FreaKicK
{
    /// <summary>
    /// A model in the 3D scene with its position, rotation, scale and the speeds that move it.
    /// </summary>
    class ThreeDModel
    {
        public Model ThreeDModelFile { get; set; }
        public Vector3 Position { get; set; }
        public Vector3 RotationAngle { get; set; }
        public Vector3 RotationAngleVelocity { get; set; }
        public Vector3 Velocity { get; set; }
        public float ScaleValue { get; set; } = 1;

        internal Matrix World
        {
            get
            {
                return Matrix.CreateScale(ScaleValue) * Matrix.CreateRotationX(RotationAngle.X) * Matrix.CreateRotationY(RotationAngle.Y)
                    * Matrix.CreateRotationZ(RotationAngle.Z) * Matrix.CreateTranslation(Position);
            }
        }

        public void AddVelocity(Vector3 velocity)
        {
            Velocity += velocity;
        }

        public void AddRotationVelocity(Vector3 rotationVelocity)
        {
            RotationAngleVelocity += rotationVelocity;
        }

        //one frame of movement and spin
        public void UpdateModel()
        {
            Position += Velocity;
            RotationAngle += RotationAngleVelocity;
        }

        //the camera looks from its position at the pitch centre; up is -Z since Z grows downward
        public void DrawTheModel(Vector3 cameraPosition)
        {
            foreach (ModelMesh mesh in ThreeDModelFile.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.World = World;
                    effect.View = Matrix.CreateLookAt(cameraPosition, Vector3.Zero, -Vector3.UnitZ);
                    effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, effect.GraphicsDevice.Viewport.AspectRatio, 1, 20000);
                }
                mesh.Draw();
            }
        }
    }
}
