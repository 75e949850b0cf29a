/*
 * Three closed result types, for IAlibabaMandant, string and object payloads. Each inherits
 * Result, Exception and ThrowIfExistException unchanged from AlibabaResult and adds only a
 * parameterless constructor and its matching result interface.
 */
using LORRADEX;
using System.Runtime.Serialization;

namespace ATM;

[DataContract]
public class AlibabaMandantResult : AlibabaResult<IAlibabaMandant>, IAlibabaMandantResult, IAlibabaResult<IAlibabaMandant>
{
    public AlibabaMandantResult()
    {
    }
}

[DataContract]
public class AlibabaStringResult : AlibabaResult<string>, IAlibabaStringResult, IAlibabaResult<string>
{
    public AlibabaStringResult()
    {
    }
}

[DataContract]
public class AlibabaObjectResult : AlibabaResult<object>, IAlibabaObjectResult, IAlibabaResult<object>
{
    public AlibabaObjectResult()
    {
    }
}
