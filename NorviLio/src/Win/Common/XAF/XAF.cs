// Namespace imported by the Api* clients of the sync; it holds no types of its own.
namespace Win.Common.XAF
{
}
