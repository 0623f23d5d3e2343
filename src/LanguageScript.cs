/*
 * Static tables of localized strings, read as table[language, index]: row 0 holds English and row
 * 1 Russian. Because these are rectangular arrays, C# rejects an initializer whose rows differ in
 * length. A string added to one language must therefore be added at the same position in the
 * other. questNames and questDescriptions list the same 23 quests in the same order, so one index
 * selects both the name and the description. Index 11 of dynamicTexts holds a {0} placeholder for
 * the level number.
 */
using UnityEngine;

/// <summary>
/// Holds only data; every position in a row is a lookup key, so inserting or reordering entries
/// moves every later index in both languages.
/// </summary>
public static class LanguageScript
{
    /// <summary>
    /// Thirty entries per language. The trailing number comments are not consistent: "Banner",
    /// marked 8, is index 7, while "Select", marked 16, is index 16. Count from zero instead. The
    /// English entry at index 8 ends with a space and the Russian one does not, so text joined
    /// straight after it is spaced differently in each language. Indices 10 and 11 hold the same
    /// word, and indices 1 and 13 hold the same English text, so each position is its own lookup
    /// key even when the wording repeats.
    /// </summary>
    public static string[,] windowTexts = {
        { "Award-per-view ads is avaible every half an hour",
            "REMOVE BANNER FOREVER", //2
            "+ SKIN FREE!", //3
            "Skins", //4
            "Award-per-view", //5
            "+20", //6
            "+100", //7
            "Banner", //8
            "To continue playing wait ", //9
            "Or do one of the following actions:", //10
            "or",
            "or",
            "Advertisment (full veiw) ",
            "REMOVE BANNER FOREVER",
            "+ SKIN FREE!",
            "+ REMOVE BANNER FOREVER!",
            "Select", //16
            "IN STOCK",
            "Settings",
            "Language",
            "Interface elements size",
            "Volume",
            "Quest help",
            "Agression!",
            "Advice: when you fall asleep in the house you regenerate more rest",
            "Advertisment (full view)", //26
            "Skipping by advertising is not possible because Internet disabled, or advertising viewing limit on current moment been exhausted",
            "Your child finally grew up and was ready to lead an independent life. He thanked you for all the care you had him, and went into his own journey.",
    
            "\"Mouse Simulator\" Download",
            "\"Ant Trip\" Download"
        },
        { "Награда за просмотр рекламы доступна каждые пол часа",
            "УБРАТЬ БАННЕР НАВСЕГДА", //2
            "+ СКИН БЕСПЛАТНО!", //3
            "Скины", //4
            "Награда за просмотр", //5
            "+20", //6
            "+100", //7
            "Баннер", //8
            "Для продолжения игры ждите", //9
            "Или выполните одно из следующих действий:", //10
            "или",
            "или",
            "Реклама (полный просмотр)",
            "УБРАТЬ БАННЕР НАВСЕГДА!",
            "+ СКИН БЕСЛАТНО!",
            "+ УБРАТЬ БАННЕР НАВСЕГДА!",
            "Выбрать", //16
            "В НАЛИЧИИ",
            "Настройки",
            "Язык",
            "Размер элементов интерфейса",
            "Громкость",
            "Помощь по квесту",
            "Нападение!",
            "Совет: если вы заснете в доме то восстановите больше бодрости",
            "Реклама (полный просмотр)", //26
            "Пропуск за рекламу не возможен, потому что, либо нету интернета, либо лимит просмотра рекламы на текущий момент исчерпан",
            "Ваш ребенок наконец вырос и стал готов вести самостоятельную жизнь. Он поблагодарил вас за всю заботу что вы ему оказали, и отправился в свое собственное путешествие.",
    
            "\"Симулятор Мыши\" Скачать",
            "\"Путешествие Муравья\" Скачать"
        },
    };

    //The fist type of texts that can change dynamicly
    public static string[,] dynamicTexts = {
        {"Eating", //Leveling: what hunger level is doing
                    "Drinking", 
                    "Sleeping", 
                    "Home",
                    "Creating child",
                    "Dying",
                 //Hunting: what hunger level say when next animal is need to kill
                    "Mouse",
                    "Snake",
                    "Squirrel",
                    "Wolf",
                    "Badger",
                "You have reached Level {0}!\n(Health and damage increased)",
                "Award-per-view ads is avaible every half an hour",
                "Digging"
        },
        {"Ест", 
                    "Пьет", 
                    "Спит", 
                    "Дом",
                    "Заводит детей",
                    "Умирает",
                    "Мышь",
                    "Змея",
                    "Белка",
                    "Волк",
                    "Барсук",
                "Вы достигли {0} Уровня!\n(здоровье и урон увеличены)",
                "Награда за просмотр рекламы доступна каждые пол часа",
                "Копает"
        }
    };

    //The second type of texts that change according to selected language
    public static string[,] questNames =
        {
        { "Find Home",
            "Build a nest",
            "Sleep",
            "Hunger",
            "Hunting: Squirrel",
            "Collect food",
            "Family",
            "Child I",
            "Golden acorn",
            "Explore",
            "Nest repair",
            "Hunting: Mouse",
            "Hunting: Snake",
            "Collect berries",
            "Collect acorns",
            "Collect mushrooms",
            "Drink water",
            "Child II",
            "Child III",
            "Prepare for winter",
            "Get warm",
            "Hunting: Badger",
            "Ice acorn"
            },
        {   "Найти дупло",
            "Соорудить гнездо",
            "Поспать",
            "Голод",
            "Охота: Белка",
            "Собрать еды",
            "Семья",
            "Ребенок I",
            "Золотой желудь",
            "Исследовать",
            "Починка гнезда",
            "Охота: Мышь",
            "Охота: Змея",
            "Собрать ягоды",
            "Собрать желуди",
            "Собрать грибы",
            "Попить воды",
            "Ребенок II",
            "Ребенок III",
            "Подготовка к зиме",
            "Согреться",
            "Охота: Барсук",
            "Ледяной желудь"
            }
    };

    /// <summary>
    /// Each description is one array element built from literals joined with "+", which the
    /// compiler joins into one string. A comma put in place of a "+" would add an element and shift
    /// every later index. The trailing comments name the quest at each position, in the same order
    /// as questNames. The golden and ice acorn texts state the counts 30 and 20; these are plain
    /// text, so changing a count in game rules means editing both languages here and in
    /// adviceTexts.
    /// </summary>
    public static string[,] questDescriptions =
        {
        {
            "Quest \"Find Home\". Home is the place where you can store food, sleep and support a family." +
            " Find a secluded hollow in the tree, and dwell there. In the future, you can have more than one home.", //Find Home

            "Quest \"Build a nest\". If there is a nest, the squirrel is sleeping better." +
            " Take the necessary number of branches in the hollow, to build a nest.", //Build Nest

            "Quest \"Sleep\". You're tired, it's time to relax a bit. Go home and go to sleep in a cozy nest.", //Sleep

            "Quest \"Hunger\". If you are hungry, then sooner or later you will die!" +
            " Therefore it is necessary to eat acorns, berries or mushrooms.", //Hunger

            "Quest \"Hunting: Squirrel\" Other squirrels  are planning something against you, it is time to show them who's boss!", //Hunting:Squirrel

            "Quest \"Collect food\". It's time to stock up on food for hard times." +
            " Take the required number of nuts, mushrooms or berries in the hollow.",//Collect food

            "Quest \"Family\". Time to create your own family! Future spouse can be found on the branches of trees." +
            " Their you can be identified by the presence of icons with a heart over head. " +
            "Then run up to them and press a special button with an image of the heart.", //Family

            "Quest \"Child I\". First, you need to collect the required amount of food in the house." +
            " After that, go to the spouse and click on the special button with an image of the heart.", //Child I

            "Quest \"Golden acorn\". Golden acorns scattered on the most secluded corners of the world. " +
            "If you find all 30 gold acorns, then you get a gold SKIN FOR FREE!", //Golden acorn

            "Quest \"Explore\". You have been not in all places of this world." +
            " It's time to explore it better. Find a place where you have never been.", //Explore

            "Quest \"Nest repair\". Nest breaks down over time, so it needs timely repair. " +
            "Bring required number of branches into the house, to restore it.", //Nest repair

            "Quest \"Hunting: Mouse\". These mice ever steal your food, it's time to show them who's boss!", //Hunting: Mouse
            "Quest \"Hunting: Snake\". Snakes believe that it is their wood and steel too aggressive," +
            " it's time to show them who's boss!", //Hunting: Snake
            "Quest \"Collect berries\". Berries can be found on the bushes. Take the necessary number of berries in the house.", //Berries
            "Quest \"Collect acorns\". Acorns can be found on the branches of trees, as well as under the trees." +
            " Take the necessary amount of acorns in the house.", //Acorns
            "Quest \"Collect mushrooms\". Mushrooms can be found near the trees, as well as in the grass." +
            " Take the necessary number of mushrooms in a house.", //Mushrooms
            "Quest \"Drink Water\". To quench your thirst you need to" +
            " find water and get into it, and then press a special button with the image of water.", //Water
            "Quest \"Child II\". To the child was able to run around with you, it is necessary to bring up." +
            " Icon of a child shows what kind of food he wants." +
            " Bring him a certain kind of food, and click on the special button to feed him.", //Child II
            "Quest \"Child III\" For a child to start an independent life, it is necessary to learn how to" +
            " survive in this dangerous world. Child Need shown in the icon on it, carry out the necessary number of needs.", //Child III
            "Quest \"Prepare for winter\" Winter is coming soon! To survive, stock up on food.", //Prepare for winter
            "Quest \"Get warm\". You too long in the cold! It's time to come back into the hollow to keep warm.", //Get warm
            "Quest \"Hunting: Badger\" In the forest are simply too many badgers," +
            " it's time to reduce their population in the woods for good. " +
            "Beware, they are quite strong opponents!", //Hunting: Badger
            "Quest \"Ice acorn\". Ice acorns scattered on the most secluded corners of the world. " +
            "If you find all 20 ice acorns, then you get a SKIN “Siberian Squirrel” FOR FREE!" //Ice acorn
            },
        {
            "Квест «Найти дупло». Дом это то место, где можно хранить еду, спать и содержать семью." +
            " Найдите себе укромное дупло на дереве и поселитесь там. В будущем вы можете иметь более одного дома.", //Find Home

            "Квест «Соорудить гнездо». При наличии гнезда белка высыпается лучше." +
            " Отнесите необходимое количество веток в дупло, чтобы соорудить гнездо.", //Build Nest

            "Квест «Поспать». Вы устали, пора немного отдохнуть, возвращайтесь и домой и ложитесь спать в уютном гнезде.", //Sleep

            "Квест «Голод». Если вы будете голодать, то рано или поздно вы умрете." +
            " Поэтому поешьте как следует, а для этого подойдут желуди, ягоды и даже съедобные грибы!", //Hunger

            "Квест «Охота: Белка». Другие белки что-то замышляют против вас, пора показать им кто здесь хозяин!", //Hunting:Squirrel

            "Квест «Собрать еды». Пора запастись едой на трудные времена." +
            " Отнесите необходимое количество орехов, грибов или ягод в дупло.",//Collect food

            "Квест «Семья». Время для создания собственной семьи! Будущую супругу можно найти на ветках деревьев." +
            " Их вы сможете определить по наличию иконки с сердцем над головой. " +
            "Затем подбегите к ним и нажмите специальную кнопку с изображением сердца.", //Family

            "Квест «Ребенок I». Вначале нужно собрать необходимое количество еды в дупле." +
            " После этого подойти к супруге и нажать на специальную кнопку с изображением сердца.", //Child I

            "Квест «Золотой желудь». Золотые желуди разбросаны по самым укромным уголкам мира. " +
            "Если вы найдете все 30 золотых желудей, то вы получите золотой СКИН В ПОДАРОК!", //Golden acorn

            "Квест «Исследовать». Вы побывали не во всех местах этого мира." +
            " Пора исследовать его получше. Найдите место в котором вы никогда не бывали.", //Explore

            "Квест «Починка гнезда». Гнездо со временем ломается, поэтому ему необходима своевременная починка. " +
            "Принесите необходимое количество веток в дом, для его восстановления.", //Nest repair

            "Квест «Охота: Мышь». Эти мыши вечно крадут ваши запасы, пора показать им кто здесь хозяин!", //Hunting: Mouse
            "Квест «Охота: Змея». Змеи считают что это их лес и стали слишком агрессивными," +
            " пора показать им кто здесь хозяин!", //Hunting: Snake
            "Квест «Собрать ягоды». Ягоды можно найти на кустах. Отнесите необходимое количество ягод в дупло.", //Berries
            "Квест «Собрать желуди». Желуди можно найти на ветках деревьев, а так же под деревьями." +
            " Отнесите необходимое количество желудей в дупло.", //Acorns
            "Квест «Собрать грибы». Грибы можно найти возле деревьев, а так же в траве. " +
            "Отнесите необходимое количество грибов в дупло.", //Mushrooms
            "Квест «Попить воды». Для того чтобы утолить жажду, необходимо" +
            " найти воду и залезть в нее, после чего нажать специальную кнопку с изображением капли воды.", //Water
            "Квест «Ребенок II». Чтобы ребенок смог бегать с вами, его необходимо выкормить." +
            " Иконка над ребенком показывает какую еду он хочет. " +
            "Принесите ему определенный вид еды и нажмите на специальную кнопку, чтобы его накормить.", //Child II
            "Квест «Ребенок III». Чтобы ребенок начал самостоятельную жизнь," +
            " его необходимо научить выживать в этом опасном мире. " +
            "Потребность ребенка показывается в иконке над ним, выполните необходимое количество потребностей.", //Child III
            "Квест «Подготовка к зиме». Скоро зима! Чтобы выжить, запаситесь едой.", //Prepare for winter
            "Квест «Согреться». Вы слишком долго на морозе! Пора возвращаться в дупло, чтобы согреться..", //Get warm
            "Квест «Охота: Барсук». В этом лесу развелось слишком много барсуков," +
            " пора уменьшить их популяцию на благо леса. Осторожно, они достаточно сильные противники!", //Hunting: Badger
            "Квест «Ледяной желудь». Ледяные желуди разбросаны по самым укромным уголкам мира."+
            " Если вы найдете все 20 ледяных желудей, то вы получите СКИН «Сибирская белка» В ПОДАРОК!" //Ice acorn
            }
    };

    /// <summary>
    /// Seventeen tips per language, in the order given by the trailing comments, each joined from
    /// "+"-linked literals into a single element. The golden acorn tip repeats the count of 30
    /// found in questDescriptions, and the children tip states the level 10 as text. As with the
    /// other tables, both rows must keep the same length and order, or one language shows a tip
    /// meant for another position.
    /// </summary>
    public static string[,] adviceTexts =
        {
        {
            "The game introduced «Achievements» that you can show off to your friends and also to get the skins as a" +
            " reward for their completion. The game also features «Leaderboard» where you can compete with other" +
            " players who have the best of the squirrel.", //Achievements

            "If you fall asleep or die, then there will be a window with advertising, where you can choose several" +
            " options: wait, skip advertising for points (+ bonus), viewing ads or remove ads forever.", //Advertisment

            "Food can be stored in the house. The house has a maximum capacity. You can have more than one home," +
            " and the total amount of food in all the houses displayed in the menu header. for these points, you" +
            " can skip advertising, as well as buying skins. Also stored food can be eaten.", //Food

            "From enemies you can hide in a tree, where they can not get you.", //Tree

            "Golden acorns scattered on the most secluded corners of the world. " +
            "If you find all 30 gold acorns, then you get a gold SKIN FOR FREE!", //Golden acorns

            "If you already have a house, its location can be determined on the special icon appearing when you look in the direction of the house.", //How to find home

            "Home is the place where you can store food, sleep" +
            " and support a family. The more houses you have taken the more food you can store, because every house has a maximum capacity.",  //House

            "Always watch your level of satiety, if he had fallen, you will start to die slowly." +
            " In order to increase satiety need to eat mushrooms, acorns and berries." +
            " In addition, the use of food restores the current level of health.", //Hunger

            "You can hunt for a variety of small animals, it will bring you a lot of experience. But beware," +
            " this is a risky activity!", //Aggression

            "Be careful, and in any case, do not eat toadstools! This will lower your level of health and satiety.", //Poisonous mushrooms

            "Always pay attention to the sleep indicator.  If you fall asleep in the forest, it will be a short sleep." +
            " If you fall asleep in the house it will be a better sleep, but if you will construct nest it will be much better sleep!", //Sleep

            "To get help on a quest, click on the special button \"Quest help\" in the window with the description of the quest.", //Quest help

            "You can select the language in the settings window, and change the size of the interface." +
            " Also there you can adjust the necessary level of graphics," +
            " as well as view distance (Caution: this affects the performance).", //Settings

            "You can climb trees! In order to climb a tree," +
            " it is necessary to approach it closely and keep moving.", //Climbing

            "With the \"10\" level you get a possibility to start a family." +
            " Initially, it will be necessary to find a spouse. And then it will be possible to have a baby.", //Children

            "Wolf - a strong enemy, it is better to avoid the battle with him." +
            " But if you can kill him, you will get a special skin \"Cyborg\" for free!", //Wolf

            "In winter, under a pile of snow, you can find a lot of value. This can be food or ice collectible acorns." //Ice Acrons
        },
        {
            "В игре введены «Достижения», которыми вы можете похвастаться своим друзьям, а также получить скины в награду" +
            " за их выполнение. В игре также присутствует «Доска почета», где можно посоревноваться с другими игроками" +
            " кто из вас лучшая белка.", //Achievements

            "Если вы заснули или умерли, то перед вами возникнет окно с рекламой, в котором можно выбрать" +
            " несколько вариантов: ожидание, пропуск рекламы за очки (+ бонус), просмотр рекламы или отключение рекламы навсегда.", //Advertisment

            "Хранить еду можно в дупле (в доме). Дом обладает максимальной вместимостью. У вас может быть больше одного дома," +
            " а совокупное количество еды во всех домах отображается в заголовке меню, за эти очки можно пропускать" +
            " рекламу, а также покупать скины. Кроме того, хранящуюся еду можно есть, если вам некогда искать ее в лесу.", //Food

            "От врагов вы можете спрятаться на дереве, там они не смогут вас достать.", //Tree

            "Золотые желуди разбросаны по самым укромным уголкам мира." +
            " Если вы найдете все 30 золотых желудей, то вы получите золотой СКИН В ПОДАРОК!", //Golden acorns

            "Если у вас уже есть дом, то его местоположение можно определить по специальной иконке возникающий когда вы смотрите в сторону дома.", //How to find home

            "Дом это то место, где можно хранить еду, спать и содержать семью." +
            " Чем больше домов вы заняли тем больше еды вы сможете хранить, потому что каждый дом обладает максимальной вместимостью.",  //House

            "Всегда следите за своим уровнем сытости, если он упал, вы начнете медленно умирать. Для того, чтобы его" +
            " повысить необходимо питаться грибами, желудями или ягодами. Кроме того, употребление пищи восстанавливает текущий уровень здоровья.", //Hunger

            "Вы можете охотиться на различных небольших животных, это принесет вам много опыта. Но будьте осторожны, это рисковое занятие!", //Aggression

            "Будьте осторожны и ни в коем случае не ешьте поганки! Это понизит ваш уровень здоровья и сытости.", //Poisonous mushrooms

            "Всегда обращайте внимание на показатель сна. Если вы уснете в лесу, то плохо выспитесь." +
            " Если вы уснете в дупле без гнезда то выспитесь лучше, но если вы соорудите гнездо то выспитесь намного лучше!", //Sleep

            "Для того, получить подсказку по квесту, нажмите на специальную кнопку «Помощь по квесту»" +
            " в окне с описанием квеста.", //Quest help

            "В окне настроек можно выбрать язык, а также изменить размер интерфейса. Кроме того там можно настроить" +
            " необходимый уровень графики, а так же дальность видимости (Осторожно: это влияет на производительность).", //Settings

            "Вы можете забираться по деревьям! Для того чтобы забраться на дерево," +
            " необходимо подойти к нему в плотную и продолжать движение.", //Climbing

            "С «10» уровня вам будет доступна возможность завести семью. Вначале необходимо будет найти" +
            " супругу. А затем можно будет завести ребенка.", //Children

            "Волк – грозный противник, у него лучше не стоять на пути. " +
            "Избегайте столкновений с волком. Но если вы уверены в своих силах и сможете одолеть его," +
            " то получите специальный скин «Киборг» в подарок!", //Wolf

            "Зимой под кучей снега можно найти много ценного. Это может быть еда или ледяные коллекционные желуди." //Ice Acrons
        }
    };
    /// <summary>
    /// Nine skin descriptions per language, in the order given by the trailing comments. In most
    /// entries the text after "*" states the skin's gameplay effect; this is display text only and
    /// sets no values. The golden skin entry again states the count of 30 acorns.
    /// </summary>
    public static string[,] skinDescriptions =
        {
        {
            "Always dreamed of becoming a great master of aerobatics? Then the skin for you! This skin can be obtained as a reward for removing advertising. *It increases jump height.", //Pilot
                "Become an unusual pedigree squirrel! *Experience gained is increased.", //Scientific
                "Beautiful skin for those who love nature. Become a guardian of the forest! *It Increases the amount of food and the branches in the forest.", //Nature
                "This skin will make you the most expensive squirrel in the world! This skin can be obtained as a reward for collecting all 30 gold acorns. *Increases the number of points gained (nuts).", //Golden
                "Become beautiful pink squirrel and bring happiness and love in the forest! *Animals are no longer aggressive.", //Lady
                "Storm is coming… And it's YOU! *Increases running speed.", //Storm
                "You - a formidable warrior, wolves better not stand in your way. This skin can be obtained as a reward for killing a wolf. *Increases the health and damage.", //Fury
                "You most common squirrel in the world.", //Simple
                "This harsh Siberian squirrel too resistant to cold, so it is very well survive the winter. *It increases resistance to cold twice" //Siberian
        },
        {
                "Всегда мечтали стать великим мастером пилотажа? Тогда этот скин для вас! Этот скин можно получить в награду за отключение рекламы. *Увеличивает высоту прыжка.", //Pilot
                "Станьте необычной породистой белкой! *Увеличивает количество получаемого опыта.", //Scientific
                "Прекрасный скин для тех, кто любит природу. Станьте хранителем леса! *Увеличивает количество еды и веток в лесу. ", //Nature
                "Этот скин сделает вас самой дорогой белкой в мире! Этот скин можно получить в награду за сбор всех 30 золотых желудей. *Увеличивает количество получаемых очков (орехов).", //Golden
                "Станьте прекрасной розовой белкой и принесите счастье и любовь в этот лес! *Животные перестают быть агрессивными. ", //Lady
                "Надвигается буря… И это ВЫ! *Увеличивает скорость бега.", //Storm
                "Вы – грозный противник, волкам лучше не стоять у вас на пути. Этот скин можно получить за убийство волка. *Увеличивает здоровье и урон.", //Fury
                "Вы самая обычная белка в мире.", //Simple
                "Эта суровая Cибирская белка слишком устойчива к холоду, чтобы погибнуть зимой. *Увеличивает сопротивление холоду в два раза" //Siberian
        }
    };
}
