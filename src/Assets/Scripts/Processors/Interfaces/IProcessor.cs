/*
 * Game system contract: a setup step, a process step and a run check.
 */
namespace Superstition.Processors.Interfaces
{
    public interface IProcessor
    {
        bool ShouldProcess();

        void Setup();

        void Process();
    }
}
