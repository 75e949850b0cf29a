namespace IxtaVik {
    public enum TzCoincidenceAction : byte {
        INSERT,             // new insert
        USE_EXISTING,       // use existing without processing any changes against it
        UPDATE_EXISTING,    // use existing and process the changes against it e.g. update account balances
        DENIAL              // only for none archive/index coincidence -> there is no action on exact match
    }
    
}
