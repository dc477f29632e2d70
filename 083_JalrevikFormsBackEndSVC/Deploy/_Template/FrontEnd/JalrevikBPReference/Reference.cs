// The FrontEnd's reference to the BusinessProcess service: its namespace, which TorvaTraHelper's
// [NAMESPACE_SERVICEREFERENCE] names; the forms call the service through the API (BackEnd/API/JalrevikBPReference).
namespace [NAMESPACE]
{
}
