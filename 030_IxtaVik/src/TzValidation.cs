namespace IxtaVik {
	public enum TzValidatedFrom {
		Unknown = 0,
		DBSource = 1,
		XMLSource = 2,
		Created = 3,
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		Existing = DBSource,
		Client = XMLSource,
	}

	public enum TzValidationState {
		NotValidated = 0,
		NowProcessed = 1,
		Validated = 2,
	}
}
