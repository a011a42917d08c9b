/// <summary>
/// Texts in the player's language. Each list follows ELanguage: English, Turkish, German, French,
/// Spanish, Portuguese, Russian.
/// </summary>
public class LocalizedStringBuilder : DRAVATROSingleManager<LocalizedStringBuilder>
{
	public string LeaveToReadPrivacy()
	{
		return Localize("You are leaving the game to read the privacy policy.",
			"Gizlilik politikasını okumak için oyundan ayrılıyorsunuz.",
			"Sie verlassen das Spiel, um die Datenschutzerklärung zu lesen.",
			"Vous quittez le jeu pour lire la politique de confidentialité.",
			"Vas a salir del juego para leer la política de privacidad.",
			"Você vai sair do jogo para ler a política de privacidade.",
			"Вы покидаете игру, чтобы прочитать политику конфиденциальности.");
	}

	public string DoYouWantToContinue()
	{
		return Localize("Do you want to continue?", "Devam etmek istiyor musunuz?", "Möchten Sie fortfahren?",
			"Voulez-vous continuer ?", "¿Quieres continuar?", "Deseja continuar?", "Хотите продолжить?");
	}

	public string Yes()
	{
		return Localize("Yes", "Evet", "Ja", "Oui", "Sí", "Sim", "Да");
	}

	public string No()
	{
		// The Spanish word repeats the English one, which keeps the seven slots aligned.
		return Localize("No", "Hayır", "Nein", "Non", "No", "Não", "Нет");
	}

	/// <summary>
	/// Picks the argument at the player's Language index. Every call must pass all seven texts in
	/// ELanguage order, or an IndexOutOfRangeException is thrown.
	/// </summary>
	private string Localize(params string[] aTexts)
	{
		return aTexts[DRAVATROSingletone<PlayerData>.Instance.Language];
	}
}
