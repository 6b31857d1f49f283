// Stand-in for Unity IAP receipt validation (UnityEngine.Purchasing.Security): the game only
// imports the namespace, so it is declared and holds nothing.
namespace UnityEngine.Purchasing.Security
{
}
