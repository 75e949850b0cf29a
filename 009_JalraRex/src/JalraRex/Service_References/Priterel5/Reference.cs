namespace JalraRex.Priterel5 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.priterel.com/InfoShare", ConfigurationName="Priterel5.Search")]
    public interface Search {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Search/Search", ReplyAction="http://www.priterel.com/InfoShare/Search/SearchResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Search/SearchServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        JalraRex.Priterel5.SearchResultContract Search(string connectionId, JalraRex.Priterel5.SearchDefinitionContract searchDefinition, string[] resultProperties, string resumePoint, string customSecurityToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Search/Search", ReplyAction="http://www.priterel.com/InfoShare/Search/SearchResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.SearchResultContract> SearchAsync(string connectionId, JalraRex.Priterel5.SearchDefinitionContract searchDefinition, string[] resultProperties, string resumePoint, string customSecurityToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Search/SearchIds", ReplyAction="http://www.priterel.com/InfoShare/Search/SearchIdsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Search/SearchIdsServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        JalraRex.Priterel5.SearchResultIdsContract SearchIds(string connectionId, JalraRex.Priterel5.SearchDefinitionContract searchDefinition, string resumePoint);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Search/SearchIds", ReplyAction="http://www.priterel.com/InfoShare/Search/SearchIdsResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.SearchResultIdsContract> SearchIdsAsync(string connectionId, JalraRex.Priterel5.SearchDefinitionContract searchDefinition, string resumePoint);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Search/SearchAutoSuggest", ReplyAction="http://www.priterel.com/InfoShare/Search/SearchAutoSuggestResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Search/SearchAutoSuggestServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        string[] SearchAutoSuggest(string connectionId, JalraRex.Priterel5.SearchDefinitionContract searchDefinition, string inputValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Search/SearchAutoSuggest", ReplyAction="http://www.priterel.com/InfoShare/Search/SearchAutoSuggestResponse")]
        System.Threading.Tasks.Task<string[]> SearchAutoSuggestAsync(string connectionId, JalraRex.Priterel5.SearchDefinitionContract searchDefinition, string inputValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Search/SearchCount", ReplyAction="http://www.priterel.com/InfoShare/Search/SearchCountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Search/SearchCountServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        long SearchCount(string connectionId, JalraRex.Priterel5.SearchDefinitionContract searchDefinition);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Search/SearchCount", ReplyAction="http://www.priterel.com/InfoShare/Search/SearchCountResponse")]
        System.Threading.Tasks.Task<long> SearchCountAsync(string connectionId, JalraRex.Priterel5.SearchDefinitionContract searchDefinition);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Search/SearchProposal", ReplyAction="http://www.priterel.com/InfoShare/Search/SearchProposalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Search/SearchProposalServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        string[] SearchProposal(string connectionId, JalraRex.Priterel5.SearchDefinitionContract searchDefinition, string propertyTypeId, string inputValue, int maxCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Search/SearchProposal", ReplyAction="http://www.priterel.com/InfoShare/Search/SearchProposalResponse")]
        System.Threading.Tasks.Task<string[]> SearchProposalAsync(string connectionId, JalraRex.Priterel5.SearchDefinitionContract searchDefinition, string propertyTypeId, string inputValue, int maxCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Search/SearchProposalGlobal", ReplyAction="http://www.priterel.com/InfoShare/Search/SearchProposalGlobalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Search/SearchProposalGlobalServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        JalraRex.Priterel5.ProposalResultContract[] SearchProposalGlobal(string connectionId, JalraRex.Priterel5.SearchDefinitionContract searchDefinition, string propertyTypeId, string inputValue, int maxCount, string searchCulture);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Search/SearchProposalGlobal", ReplyAction="http://www.priterel.com/InfoShare/Search/SearchProposalGlobalResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.ProposalResultContract[]> SearchProposalGlobalAsync(string connectionId, JalraRex.Priterel5.SearchDefinitionContract searchDefinition, string propertyTypeId, string inputValue, int maxCount, string searchCulture);
    }
}
