/*
 * Pairs an input Param with a CallBack that receives the background result.
 */
using FaceRecognition.Common;
using FaceRecognition.Model;
using System;

namespace FaceRecognition.Model
{
    internal class FuncParamData<T,S>
    {
        internal Action<T> CallBack;
        internal S Param=default(S);
    }
}
