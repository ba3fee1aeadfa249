public interface IInterface
{
}
