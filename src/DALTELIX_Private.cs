/// <summary>
/// The namespace MediaAssetBundleManagement and JavelinThrowerFieldManager name; they use nothing from it.
/// </summary>
namespace DALTELIX_Private {
}
