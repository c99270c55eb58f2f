/*
 * Declares a generic delegate taking one S argument and returning T.
 */
using FaceRecognition.Model;

namespace FaceRecognition
{
    public delegate T FaceRecDel<T, S>(S param);
}
