// The scripts' default namespace; GameManager, Title and StageSelect import it.
namespace AssemblyCSharp
{
}
