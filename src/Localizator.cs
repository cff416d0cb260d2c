/*
 * Provides localized strings and sprites from two hard-coded tables keyed by language. Russian is
 * used when the device's system language is Russian, and English otherwise. The static constructor
 * builds both tables once, on first use of the class, and loads every sprite from Resources at
 * that moment. Each lookup then works out the language again and indexes the table. A missing key
 * is logged and returns an empty string or null instead of throwing. LocalizedText and
 * LocalizedImage call the two getters from their Start and setKey methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Localizator
    {
    /// <summary>
    /// This field is public, but every GetTextValue and GetSpriteValue call overwrites it.
    /// Assigning it from outside therefore does not change which table a lookup uses.
    /// </summary>
    public static Language activeLanguage;

    /// <summary>
    /// The outer key is the language and the inner key is the text id. Both language tables hold
    /// the same set of ids, so a new id must be added to each, or lookups in the other language
    /// fall back to an empty string.
    /// </summary>
    private static Dictionary<Language, Dictionary<string, string>> _localizedTexts;
    /// <summary>
    /// Uses the same layout for sprites. An entry is null when Resources.Load found no asset at its
    /// path, and that null is returned just like a found sprite.
    /// </summary>
    private static Dictionary<Language, Dictionary<string, Sprite>> _localizedSprites;

    /// <summary>
    /// Returns the text for the key in the system language, or an empty string when the key is
    /// missing or null.
    /// </summary>
    public static string GetTextValue(string key) {
    
    // The language is worked out on every call from Application.systemLanguage. A Russian device
    // gets RUS, and any other system language, such as German, gets ENG.
    if (Application.systemLanguage == SystemLanguage.Russian)
        {
            activeLanguage = Language.RUS;
        }
        else
        {
            activeLanguage = Language.ENG;
        }
        // This empty value is what the caller receives when the lookup below throws.
        string val = string.Empty;
        try
        {
            // An unknown key throws KeyNotFoundException and a null key throws
            // ArgumentNullException; both are handled by the catch below.
            val = _localizedTexts[activeLanguage][key];
        }
        catch (Exception e)
        {
        // Only the stack trace is logged, not the key, so the log entry does not show which id
        // failed.
        Debug.Log(e.StackTrace.ToString());
        }
        return val;
    }

        /// <summary>
        /// Sprite version of GetTextValue: it uses the same language rule but returns null instead
        /// of an empty string when the lookup fails.
        /// </summary>
        public static Sprite GetSpriteValue(string key)
        {
            
    if (Application.systemLanguage == SystemLanguage.Russian)
        {
            activeLanguage = Language.RUS;
        }
        else
        {
            activeLanguage = Language.ENG;
        }
        try
            {
                return _localizedSprites[activeLanguage][key];
            }
        catch (Exception e)
            {
        Debug.Log(e.StackTrace.ToString());
        // LocalizedImage assigns this result directly to Image.sprite, so the Image is left with
        // no sprite.
        return null;
            }
        }


    /// <summary>
    /// Runs once, before the first use of any static member. If an initializer here throws, for
    /// example because one table lists the same key twice, the type fails to initialize and every
    /// later call to Localizator throws TypeInitializationException.
    /// </summary>
    static Localizator()
    {
        // Values ending in a space or colon are prefixes that callers extend. For example,
        // ResultController appends the record to "share" and Level text follows "level". Embedded
        // \n sequences become line breaks in a UI Text.
        _localizedTexts = new Dictionary<Language, Dictionary<string, string>>()
        {
            {
                Language.RUS, new Dictionary<string, string>()
                {
                        {"start","Старт"},
                        {"more","Еще игры"},
                        {"rate","Оценить"},
                        {"level","Уровень "},
                        {"pause","Пауза"},
                        {"winner","Ты победил!"},
                        {"push1","Геометрия - Неоновый Квест"},
                        {"push2","Новые победы ждут тебя!"},
                        {"push3","Новые победы ждут тебя!"},
                        {"rewardHeader","Ежедневная награда"},
                        {"tut1","Собери 12 звезд и ворвись в сражения сильнейших"},
                        {"tut2","Давай заработаем твою первую звезду"},
                        {"reward1","Продолжение раунда"},
                        {"reward2","Продолжение бесконечной игры"},
                        {"zodiac13lock","Собери 12 звезд"},
                        {"zodiac13unlock","Поздравляем, ты собрал 12 звезд и открыл бесконечный раунд"},
                        {"yes","Да"},
                        {"no","Нет"},
                        {"later","Позже"},
                        {"rateText","Хотите оценить приложение?"},
                        {"squareTutorial","Кликни по экрану. Не забывай, твоё время ограничено."},
                        {"circleTutorial","Тапни по обратной стороне телефона. Не забывай, твоё время ограничено."},
                        {"triangleTutorial","Сейчас появится треугольник, не трогай его"},
                        {"zodiac1","Овен"},
                        {"zodiac2","Телец"},
                        {"zodiac3","Близнецы"},
                        {"zodiac4","Рак"},
                        {"zodiac5","Лев"},
                        {"zodiac6","Дева"},
                        {"zodiac7","Весы"},
                        {"zodiac8","Скорпион"},
                        {"zodiac9","Стрелец"},
                        {"zodiac10","Козерог"},
                        {"zodiac11","Водолей"},
                        {"zodiac12","Рыбы"},
                        {"zodiac13","Змееносец"},
                        {"score","ОЧКИ: "},
                        {"user","ИГРОК: "},
                        {"name","Введите имя: "},
                        {"skip","пропустить"},
                        {"b","Поздравляем \n вы побили рекорд: "},
                        {"c","Поздравляем \n вы побили свой рекорд! "},
                        {"best_score","ВАШ СЧЕТ: "},
                        {"message_2","В помещении слишком темно \n - выбрано управление \n 'кнопкой' по умолчанию"},
                        {"message_1","Датчик не поддерживается \n - выбрано управление \n 'кнопкой' по умолчанию"},
                        {"new_record"," НОВЫЙ РЕКОРД!"},
                        {"computer","КОМПЬЮТЕР "},
                        {"watch_ad","Посмотреть рекламу чтобы воскресить кота?"},
                        {"logo","Кот Вор \n Световой Раннер"},
                        {"computer1","Eugene2000: 87"},
                        {"computer2","Alexxx: 62"},
                        {"computer3","Carl “BigBoy”: 46"},
                        {"computer4","DaviD: 23"},
                        {"share","Мой рекорд в ApplictionName: "}
                }
            },
            {
                Language.ENG, new Dictionary<string, string>()
                {
                   {"start","Start"},
                   {"more","More Games"},
                   {"rate","Rate"},
                   {"pause","Pause"},
                   {"level","Level "},
                   {"winner","You Win!"},
                   {"push1","Geometry Neon Challenge"},
                   {"push2","New victories are waiting for you"},
                   {"push3","New victories are waiting for you"},
                   {"tut1","Collect 12 stars and break into the battle of the strongest"},
                   {"tut2","Let us earn your first star"},
                   {"rewardHeader","Daily Reward"},
                   {"reward1","Continue round"},
                   {"reward2","Continue endless round"},
                   {"zodiac13lock","Collect 12 stars"},
                   {"zodiac13unlock","Congratulations, you collected 12 stars and opened an endless round"},
                   {"squareTutorial","Click on the screen. Do not forget, your time is limited."},
                   {"circleTutorial","Tap on the back of the phone. Do not forget, your time is limited."},
                   {"triangleTutorial","Now there will be a triangle, do not touch it"},
                   {"yes","Yes"},
                   {"no","No"},
                   {"later","Later"},
                   {"rateText","Rate the application?"},
                   {"zodiac1","Aries"},
                        {"zodiac2","Taurus"},
                        {"zodiac3","Gemini"},
                        {"zodiac4","Cancer"},
                        {"zodiac5","Leo"},
                        {"zodiac6","Virgo"},
                        {"zodiac7","Libra"},
                        {"zodiac8","Scorpius"},
                        {"zodiac9","Sagittarius"},
                        {"zodiac10","Capricornus"},
                        {"zodiac11","Aquarius"},
                        {"zodiac12","Pisces"},
                        {"zodiac13","Ophiuchus"},
                        {"score","SCORE: "},
                        {"user","USER: "},
                        {"name","Input name: "},
                        {"skip","skip"},
                        {"b","Congratulation \n you broke the record: "},
                        {"c","Congratulation \n you broke your own record: "},
                        {"best_score","YOUR SCORE: "},
                        {"new_record"," NEW RECORD!"},
                        {"message_2","The room is too dark  \n - button control \n by default"},
                        {"message_1","Light sensor not supported \n - button control \n by default"},
                        {"computer","COMPUTER "},
                            {"watch_ad","Watch ADS to resurrect the cat?"},
                            {"logo","Cat Thief \n Light Runner"},
                            {"computer1","Eugene2000: 87"},
                            {"computer2","Alexxx: 62"},
                            {"computer3","Carl “BigBoy”: 46"},
                            {"computer4","DaviD: 23"},
                            {"share","My high score in: "}
                            
                }
            }
        };

        // Every sprite, eight per language and sixteen in all, is loaded right here and stays
        // referenced by this static table. Paths are relative to a Resources folder and must match
        // asset names exactly, spaces included; a mismatch gives null rather than an error.
        _localizedSprites = new Dictionary<Language, Dictionary<string, Sprite>>()
        {
            {
                Language.RUS, new Dictionary<string, Sprite>()
                {
                    {"play_btn", Resources.Load<Sprite>("Images/btn_start_ru")},
                    {"logo", Resources.Load<Sprite>("Sprites/new startscreen/name_ru")},
                    {"logo2", Resources.Load<Sprite>("Sprites/Blue/name_ru")},
                    {"grac", Resources.Load<Sprite>("Sprites/results/new_record_ru")},
                    {"more_games_btn", Resources.Load<Sprite>("Images/btn_start_ru_1")},
                    {"no_btn", Resources.Load<Sprite>("Images/btn_advert_2_ru")},
                    {"ads_text", Resources.Load<Sprite>("Images/advert_ru")},
                    {"yes_btn", Resources.Load<Sprite>("Images/btn_advert_1_ru")}
                }
            },
            {
                Language.ENG, new Dictionary<string, Sprite>()
                {
                    {"play_btn", Resources.Load<Sprite>("Images/btn_start_eng")},
                    {"logo", Resources.Load<Sprite>("Sprites/new startscreen/name")},
                    {"logo2", Resources.Load<Sprite>("Sprites/Blue/name")},
                    {"grac", Resources.Load<Sprite>("Sprites/results/new record_eng")},
                    {"more_games_btn", Resources.Load<Sprite>("Images/bbtn_start_eng_2")},
                    {"no_btn", Resources.Load<Sprite>("Images/btn_advert_2_eng")},
                    {"ads_text", Resources.Load<Sprite>("Images/advert_eng")},
                    {"yes_btn", Resources.Load<Sprite>("Images/btn_advert_1_eng")}
                }
            }
        };
    }
    }
