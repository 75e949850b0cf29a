namespace IxtaVik {
	public enum TzValidatedFrom {
		Unknown = 0,
		DBSource = 1,
		XMLSource = 2,
		Created = 3,
	}

	public enum TzValidationState {
		NotValidated = 0,
		NowProcessed = 1,
		Validated = 2,
	}
}
