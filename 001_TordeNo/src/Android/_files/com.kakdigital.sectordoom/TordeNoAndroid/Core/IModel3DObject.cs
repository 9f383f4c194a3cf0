/*
 * One method, draw3DModel, that returns a bool.
 */
namespace TordeNo
{
    public interface IModel3DObject
    {
        bool draw3DModel();
    }
}
