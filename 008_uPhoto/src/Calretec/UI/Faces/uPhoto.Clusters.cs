/*
 * Delegate type for handlers given a FaceViewModel and a name string, returning nothing.
 */
using System.Diagnostics.Contracts;
using uStorage;
using uStorage.ViewModel;
using uStorage.Data.Albums;
using Calretec.UI.Faces;

namespace Calretec.UI.Faces
{
    public delegate void Request_Cluster_Rename(FaceViewModel model, string name);
}
