/*
 * Declares a contract of six operations, each taking one string parameter and returning a string.
 */
namespace SolbeRix
{
    interface IInsuBusiness
    {
        string Init(string InParam);
        string GetPatientInfo(string InParam);
        string Register(string InParam);
        string FeeUpload(string InParam);
        string Settlement(string InParam);
        string AgentFun(string InParam);
    }
}
